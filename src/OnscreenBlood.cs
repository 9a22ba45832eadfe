/*
 * Draws a full-screen texture over the GUI whose alpha moves toward the 0.8 cap or toward 0 at
 * fadeSpeed per second, and can repeat a timed fade every repeatAfterTime seconds before
 * destroying or deactivating its object.
 */
using UnityEngine;

public class OnscreenBlood : MonoBehaviour
{
public Texture2D fadeOutTexture;
public float fadeSpeed = 0.3f;
int drawDepth = -1;
float alpha;
int fadeDir = 1;
public float xvalue;
public bool isFadeIn;
public bool isFadeOut;
public bool isDestroyMe;
public bool isShowMeAgainNagain;
public float repeatAfterTime;
public float fadeAfterTime;
public bool isSetActiveFalse;

public void OnGUI()
{
GUI.depth=drawDepth;
// Example: fadeSpeed 0.3 at 60 fps adds about 0.005 per frame, so reaching the 0.8 cap takes about
// 2.7 seconds.
alpha+=fadeDir*fadeSpeed*Time.deltaTime;
alpha=Mathf.Clamp01(alpha);
if(alpha>0.8f)
alpha=0.8f;
Color guiColor=GUI.color;
guiColor.a=alpha;
GUI.color=guiColor;
GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fadeOutTexture);
}
public void fadeIn()
{
fadeDir=1;
}
public void fadeOut()
{
fadeDir=-1;
}
public void Start()
{
if(isShowMeAgainNagain)
DoItAgain();
}
public void AfterMe()
{
if(isDestroyMe)
{
Destroy(gameObject,2f);
}
else if(isSetActiveFalse)
{
Invoke("setMeActiveFalse",2);
}
if(isFadeIn)
{
fadeIn();
}
else if(isFadeOut)
{
fadeOut();
}
}
public void DoItAgain()
{
Invoke("DoItAgain",repeatAfterTime);
if(isFadeIn)
{
alpha=1;
fadeOut();
Invoke("AfterMe",fadeAfterTime);
}
else if(isFadeOut)
{
alpha=0;
fadeIn();
Invoke("AfterMe",fadeAfterTime);
}
}
public void setMeActiveFalse()
{
gameObject.SetActive(false);
}
}
