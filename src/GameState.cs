/*
 * Names each screen or play mode the game can be in.
 */
namespace AirAssault
{
    public enum GameState
    {
        TITLESCREEN,
        MAINMENU,
        SINGLEGAME,
        LOCALMULTILOBBY,
        LOCALMULTIGAME,
        HIGHSCORES,
        CREDITS
    }
}
