/*
 * Supplies a batch of location reports to ReceivedReportFrom.
 */
using System.Collections.Generic;

namespace BradeTra.Payload
{	
	public interface ILocationReportProvider
	{
		List<ILocationReport> LocationReports { get; }
	}
}
