//================================ game state that the scripts share ======================== //
public class GUIController
{
public static int myScore;
public static bool isMissionFailed;
public static bool isPause;
public static bool gotTarget;
}
