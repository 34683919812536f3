/// <summary>
/// Lists the game modes in their play order; each value's integer is its position, starting at 0.
/// </summary>
public enum GAMEMODE
{
    //モードが順番とする
    ONSHOTSGAME,
    DOGEGAME,
    HIGHSPEEDGAME
}
