// Stand-in for XNA Framework 3.1: gamer services. The game runs as the unpaid trial, as it would
// for a player who has not bought it; only a test's own call may set IsTrialMode.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        static bool isTrialMode = true;

        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}
