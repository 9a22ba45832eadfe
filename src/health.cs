//================================ the player's health ======================== //
public class health
{
public static float ai=100;
}
