/*
 * Empty exceptions SetSoftwareLicense throws for a missing or mismatched key.
 */
using System;

namespace SelvoRix
{
    public class NoHardwareKeyFoundException:Exception
    {
    }

    public class SoftwareLicenseDoesNotMatchHardwareKeyException:Exception
    {
    }
}
