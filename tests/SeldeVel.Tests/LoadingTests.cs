using System.Threading;
using Xunit;

namespace SeldeVel.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void LoadingScreenWithoutStopEndsItsThreadWhenItsTimerFires()
        {
            Loading loading = null;
            // Background, so that a screen that never ends cannot keep the test host running.
            Thread thread = new Thread(() =>
            {
                loading = new Loading(null);
                loading.DoJob();
            }) { IsBackground = true };
            thread.Start();

            Assert.True(thread.Join(40000), "DoJob still runs 40 s after it started");
            Assert.True(loading.IsDisposed);
        }
    }
}
