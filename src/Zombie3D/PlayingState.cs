/*
 * Match state: playing, win, lose, quit, changing or paused.
 */
namespace Zombie3D
{
    public enum PlayingState
    {
        GamePlaying=0,
        GameWin,
        GameLose,
        GameQuit,
        Changing,
        GamePause
    }
}
