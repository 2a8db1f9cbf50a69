/*
 * Checks that a signed-out start shows the welcome page, and that after signing in, the next start
 * opens home with the demo car.
 */
using Xunit;

namespace Patriot.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void J1_SignedOutUserGetsTheWelcomeScreenAndSignedInUserGetsHome()
        {
            var first = Phone.Run("show");
            Assert.Contains("[StartupPage]", first);

            Phone.RunSignedIn();
            var again = Phone.Run("show");
            Assert.Contains("[HomePage]", Phone.After(again, "show"));
            Assert.Contains("Demo car", Phone.After(again, "show"));
        }
    }
}
