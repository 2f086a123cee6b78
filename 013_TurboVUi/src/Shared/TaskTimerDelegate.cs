/*
 * Declares a parameterless, void callback type for timer tasks.
 */
using System.Security.Permissions;

namespace Shared
{
	public delegate void TaskTimerDelegate();
}
