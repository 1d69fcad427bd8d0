using System;

namespace Talkative
{
    /// <summary>
    /// The clock of the dialog system, given by the game (its scaled game time). Named apart from
    /// the engine's Time, which the files using this namespace also use.
    /// </summary>
    public static class DialogTime
    {
        private static Func<float> getter = () => 0f;

        public static void SetTimeGetter(Func<float> timeGetter)
        {
            getter = timeGetter;
        }

        public static float Now
        {
            get { return getter(); }
        }
    }
}
