// Stand-in for the app's error reporting service (Sentry; no reporting account is used here):
// an error goes to the app's log.
using System;
using System.Diagnostics;

namespace NRIApp.Shared.Features.Common.Helpers
{
    public static class SentryService
    {
        public static void SendError(Exception ex)
        {
            Debug.WriteLine("error reported: " + ex);
        }
    }
}
