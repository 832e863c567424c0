using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

namespace Tests
{
    static class Sta
    {
        /// <summary>Runs the body on an STA thread of its own, the way a WinForms program runs; an exception there fails the test.</summary>
        public static void Run(Action body, int timeoutMs = 60000)
        {
            Exception error = null;
            var t = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(timeoutMs), "the form thread did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
