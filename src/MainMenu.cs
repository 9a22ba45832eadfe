/*
 * Drives the main menu by keeping the gamepad, music and sound flags in PlayerPrefs as the strings
 * "True" or "False", letting button handlers flip them, and having Update poll joysticks and
 * redraw every toggle button, the music objects and the quit, settings and help panels from those
 * flags each frame. Awake and Start first normalize the flags so Update finds one of the two
 * strings, and Start also runs the first-run gamepad check. Because Update redraws the buttons
 * from the stored flags, a handler's own SetActive calls are overwritten on the next frame; the
 * pref is what counts.
 */
using UnityEngine;
using UnityEngine.UI;
//--------------------------------- Variable Decelaration-------------------------------------//
public class MainMenu : MonoBehaviour
{ 
public GameObject gamepadOffBtn;
public GameObject gamepadOnBtn;
public GameObject musicOffBtn;
public GameObject musicOnBtn;
public GameObject soundOffBtn;
public GameObject soundOnBtn;
/// <summary>
/// Static, so every MainMenu shares it and it survives scene loads; Start and NotQuit reset it to
/// false, and Escape in Update toggles it to show or hide the quit dialogue.
/// </summary>
public static bool isQuit;
bool istexTryMe = true;
public bool isSetting = false;
public bool isHelp = false; 
public AudioClip buttonClick;
public GameObject QuitDialogue;
public GameObject MenuButtons;
public GameObject helpScreen;
public GameObject titleTexture;
public GameObject BGMusic;
public GameObject canvasMenu;
public GameObject canvasSettings;
public GameObject gamepadstatusText;
public GameObject menuGUI;
public GameObject musicManager;
public GameObject recommendedgamepadDlg;
public GameObject gamepadStatusDemoText;
public GameObject menuAds;

/// <summary>
/// While true, Update stops writing "GamePad Disconnected" into the status text, so the "Connect
/// GamePad First" message from GamePadOff stays visible; SettingsCrossBtn clears it.
/// </summary>
public bool boolgamepadstatus=false;
public GameObject textprefgamepad;
public string [] namejoystick;
/// <summary>
/// Set when the player switches the gamepad off or Update sees no usable pad; while true,
/// HelpClicked shows the help screen instead of loading the gamepad demo scene.
/// </summary>
public bool gamepadbool=false;
public void Awake()
{
// Restores normal time flow in case a previous scene left timeScale changed.
Time.timeScale= 1;
boolgamepadstatus=false;
// Snapshot of joystick names; GamePadOff checks its first entry, and Update refreshes it whenever
// any joystick is reported.
namejoystick=Input.GetJoystickNames();
//--------------------------------- Initialize Game Settings -------------------------------------//
if(PlayerPrefs.GetString("GamePadOn")=="False")
{
// Any stored value other than "False", including the empty string GetString returns for a missing
// key, is rewritten as "True", so on a fresh install gamepad, music and sound all start on;
// MusicOn and SoundOn below follow the same rule.
PlayerPrefs.SetString("GamePadOn","False");
PlayerPrefs.Save();
}
else
{
PlayerPrefs.SetString("GamePadOn","True");
PlayerPrefs.Save();
}

if(PlayerPrefs.GetString("MusicOn")=="False")
{
PlayerPrefs.SetString("MusicOn","False");
PlayerPrefs.Save();
}
else
{
PlayerPrefs.SetString("MusicOn","True");
PlayerPrefs.Save();
}


if(PlayerPrefs.GetString("SoundOn")=="False")
{
PlayerPrefs.SetString("SoundOn","False");
PlayerPrefs.Save();
}
else
{
PlayerPrefs.SetString("SoundOn","True");
PlayerPrefs.Save();
}

}


public void Start ()
{
Time.timeScale = 1;
// Clears the score held in GUIController's static field before a new run starts from the menu.
GUIController.myScore=0;
//--------------------------------- Initialize Game Settings -------------------------------------//
if(PlayerPrefs.GetString("GamePadOn")=="False")
{
PlayerPrefs.SetString("GamePadOn","False");
PlayerPrefs.Save();
}
else
{
PlayerPrefs.SetString("GamePadOn","True");
PlayerPrefs.Save();
}

if(PlayerPrefs.GetString("MusicOn")=="False")
{
PlayerPrefs.SetString("MusicOn","False");
PlayerPrefs.Save();
}
else
{
PlayerPrefs.SetString("MusicOn","True");
PlayerPrefs.Save();
}


if(PlayerPrefs.GetString("SoundOn")=="False")
{
PlayerPrefs.SetString("SoundOn","False");
PlayerPrefs.Save();
}
else
{
PlayerPrefs.SetString("SoundOn","True");
PlayerPrefs.Save();
}



// GetInt returns 0 for a missing key, so this block runs only until "frsttyminstall" is set to 1
// below. With at least one joystick reported, the gamepad starts enabled and shown as connected;
// otherwise it starts disabled and shown as disconnected.
if(PlayerPrefs.GetInt("frsttyminstall")==0)
{
if(Input.GetJoystickNames().Length>0)
{

PlayerPrefs.SetInt("playwithgamepad",1);
PlayerPrefs.SetString("GamePadOn","True");
PlayerPrefs.Save();
gamepadOffBtn.SetActive(false);
gamepadOnBtn.SetActive(true);
PlayerPrefs.SetInt("GamePadActive",1);
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.green;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="GamePad Connected";
}
else
{
PlayerPrefs.SetInt("playwithgamepad",0);
gamepadstatusText.SetActive(true);
gamepadOffBtn.SetActive(true);
gamepadOnBtn.SetActive(false);
PlayerPrefs.SetInt("GamePadActive",0);
PlayerPrefs.SetString("GamePadOn","False");
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.red;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="GamePad Disconnected";
}
PlayerPrefs.SetInt("frsttyminstall",1);
}



isQuit = false;
}
//--------------------------------- More Games Button -------------------------------------//  
public void More()
{
Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
// Each click sound here and in the other handlers is gated on SoundOn being "True"; PlayOneShot
// needs an AudioSource on this object.
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}
//--------------------------------- Settings Button -------------------------------------//
public void SettingsBtn()
{
menuGUI.SetActive(false);
canvasSettings.SetActive(true);
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}
//--------------------------------- Settings Cross button -------------------------------------//
public void SettingsCrossBtn()
{
canvasSettings.SetActive(false);
menuGUI.SetActive(true);
boolgamepadstatus=false;
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}
//--------------------------------- Music On Button -------------------------------------//
public void MusicOn()
{
// Handler for the visible music-on button: clicking it turns music off, so the flag becomes
// "False" and the off button is shown. SoundOn and GamePadOn follow the same pattern, and the Off
// handlers do the reverse.
PlayerPrefs.SetString("MusicOn","False");
PlayerPrefs.Save();
musicOffBtn.SetActive(true);
musicOnBtn.SetActive(false);
}
//--------------------------------- Music Off Button -------------------------------------//
public void MusicOff()
{
PlayerPrefs.SetString("MusicOn","True");
PlayerPrefs.Save();
musicOffBtn.SetActive(false);
musicOnBtn.SetActive(true);
}
//--------------------------------- Sound On Button -------------------------------------//
public void SoundOn()
{
PlayerPrefs.SetString("SoundOn","False");
PlayerPrefs.Save();
soundOnBtn.SetActive(false);
soundOffBtn.SetActive(true);
}
//--------------------------------- Sound Off Button -------------------------------------//
public void SoundOff()
{
PlayerPrefs.SetString("SoundOn","True");
PlayerPrefs.Save();
soundOffBtn.SetActive(false);
soundOnBtn.SetActive(true);
// No SoundOn check is needed here, because sound has just been set to "True".
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}
//--------------------------------- Quit Button -------------------------------------//
public void Quit()
{
Application.Quit();
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}
//--------------------------------- No button in "Do you want to quit Dialogue?" -------------------------------------// 
public void NotQuit()
{
// With isQuit cleared, Update hides the quit dialogue and restores the menu buttons and title on
// the next frame.
canvasMenu.SetActive(true);
isQuit = false;
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}

public void gamepadtextdisbale()
{
gamepadStatusDemoText.SetActive(false);	
}
//--------------------------------- Play Button -------------------------------------//
public void PlayClicked()
{

// Loading by name requires "splashscene" to be in the build settings.
Application.LoadLevel("splashscene");
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);


}
//--------------------------------- Gamepad On Button -------------------------------------//
public void GamePadOn()
{
// Turns the gamepad off: playwithgamepad and GamePadActive become 0, and gamepadbool makes
// HelpClicked skip the gamepad demo.
PlayerPrefs.SetInt("playwithgamepad",0);
gamepadbool=true;
PlayerPrefs.SetString("GamePadOn","False");
PlayerPrefs.Save();
gamepadOffBtn.SetActive(true);
gamepadOnBtn.SetActive(false);
PlayerPrefs.SetInt("GamePadActive",0);
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}
//--------------------------------- Gamepad Off Button -------------------------------------//
public void GamePadOff()
{
// Turns the gamepad on only if a joystick is reported and the first stored name is non-empty.
// Otherwise the setting stays off, "Connect GamePad First" is shown, and boolgamepadstatus keeps
// Update from replacing that text. playwithgamepad is set to 1 in both cases.
PlayerPrefs.SetInt("playwithgamepad",1);
gamepadbool=false;
if(Input.GetJoystickNames().Length>0)
{
if(namejoystick[0]!=string.Empty)
{
PlayerPrefs.SetString("GamePadOn","True");
PlayerPrefs.Save();
gamepadOffBtn.SetActive(false);
gamepadOnBtn.SetActive(true);
PlayerPrefs.SetInt("GamePadActive",1);
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.green;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="GamePad Connected";
}
else
{
boolgamepadstatus=true;
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.red;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="Connect GamePad First";
}
}
else
{
boolgamepadstatus=true;
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.red;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="Connect GamePad First";
}
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);
}

//--------------------------------- Help button -------------------------------------// 
public void HelpClicked()
{
// Opens the gamepad demo scene only when the last joystick check marked a pad active and the
// player has not switched it off; otherwise isHelp makes Update show the help screen.
if(PlayerPrefs.GetInt("GamePadActive")==1 && gamepadbool==false)
{
Application.LoadLevel("gamepadDemoScene");
}
else
{
isHelp=true;
}
if(PlayerPrefs.GetString("SoundOn")=="True")
GetComponent<AudioSource>().PlayOneShot (buttonClick, 1f);

}
//--------------------------------- Update Method -------------------------------------//
public void Update ()
{
// Polled every frame, so plugging in or removing a pad updates the status text and flags while the
// menu is open. A first name that is an empty string counts as disconnected: the gamepad is
// switched off and its buttons reset.
if(Input.GetJoystickNames().Length>0)
{
namejoystick=Input.GetJoystickNames();
((Text)textprefgamepad.GetComponent(typeof(Text))).text=string.Empty+namejoystick[0];
if(namejoystick[0]!=string.Empty)
{
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.green;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="GamePad Connected";
PlayerPrefs.SetInt("GamePadActive",1);
}
else
{
gamepadbool=true;
PlayerPrefs.SetString("GamePadOn","False");
PlayerPrefs.Save();
gamepadOffBtn.SetActive(true);
gamepadOnBtn.SetActive(false);
PlayerPrefs.SetInt("GamePadActive",0);
if(boolgamepadstatus==false)
{
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.red;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="GamePad Disconnected";
}
}
}
else
{
// Start always leaves "frsttyminstall" non-zero, so from then on a frame with no joystick forces
// the gamepad off.
if(PlayerPrefs.GetInt("frsttyminstall")!=0)
{
gamepadbool=true;
PlayerPrefs.SetString("GamePadOn","False");
PlayerPrefs.Save();
gamepadOffBtn.SetActive(true);
gamepadOnBtn.SetActive(false);
PlayerPrefs.SetInt("GamePadActive",0);
}
if(boolgamepadstatus==false)
{
((Text)gamepadstatusText.GetComponent(typeof(Text))).color=Color.red;
((Text)gamepadstatusText.GetComponent(typeof(Text))).text="GamePad Disconnected";
}
}

//--------------------------------- Music ON/OFF System -------------------------------------//
if(PlayerPrefs.GetString("MusicOn")=="True")
{
// The music manager follows MusicOn, while BGMusic below follows SoundOn.
musicManager.SetActive(true);
}
else
{
musicManager.SetActive(false);	
}
//--------------------------------- Back button system (Android) -------------------------------------//   
if(Input.GetKeyDown(KeyCode.Escape) && isHelp==false && canvasSettings.activeInHierarchy==false && recommendedgamepadDlg.activeInHierarchy==false)
{
// Escape toggles the quit dialogue only when no help screen, settings canvas or
// recommended-gamepad dialogue is open, so those close first. Example: with settings open, Escape
// reaches SettingsCrossBtn below instead of opening quit.
isQuit = !isQuit;
}
if(isQuit == false && canvasSettings.activeInHierarchy==false && recommendedgamepadDlg.activeInHierarchy==false  && isHelp==false)
{
// This block and the quit block below test opposite isQuit values under the same overlay
// conditions, so when no overlay is open exactly one of them runs each frame.
QuitDialogue.SetActive(false);
MenuButtons.SetActive(true);
titleTexture.SetActive(true);
canvasMenu.SetActive(true);
}

if(canvasSettings.activeInHierarchy==true && isQuit == false && Input.GetKeyDown(KeyCode.Escape) && isHelp==false)
{
SettingsCrossBtn();
}

if(isQuit == true && canvasSettings.activeInHierarchy==false && recommendedgamepadDlg.activeInHierarchy==false  && isHelp==false)
{
QuitDialogue.SetActive(true);
MenuButtons.SetActive(false);
titleTexture.SetActive(false);
canvasMenu.SetActive(false);
}
//--------------------------------- UpdateS all the buttons states with respect to the current state -------------------------------------//
if(PlayerPrefs.GetString("GamePadOn")=="True")
{
// Buttons are derived from the prefs every frame; a stored value other than "True" or "False"
// leaves them as they are.
gamepadOffBtn.SetActive(false);
gamepadOnBtn.SetActive(true);
}
else if(PlayerPrefs.GetString("GamePadOn")=="False")
{
gamepadOffBtn.SetActive(true);
gamepadOnBtn.SetActive(false);
}


if(PlayerPrefs.GetString("MusicOn")=="True")
{
musicOnBtn.SetActive(true);
musicOffBtn.SetActive(false);
}
else if(PlayerPrefs.GetString("MusicOn")=="False")
{
musicOnBtn.SetActive(false);
musicOffBtn.SetActive(true);
}


if(PlayerPrefs.GetString("SoundOn")=="True")
{
soundOnBtn.SetActive(true);
soundOffBtn.SetActive(false);
BGMusic.SetActive(true);
}
else if(PlayerPrefs.GetString("SoundOn")=="False")
{
soundOffBtn.SetActive(true);
soundOnBtn.SetActive(false);
BGMusic.SetActive(false);
}
//--------------------------------- Help screen -------------------------------------// 
if(isHelp==true)
{
// While isHelp is set, the help screen replaces the menu GUI until any key or button press clears
// it.
helpScreen.SetActive(true);
menuGUI.SetActive(false);
if(Input.anyKeyDown)
{
isHelp=false;
}
}
else
{
helpScreen.SetActive(false);
// The menu GUI comes back only if neither settings nor the recommended-gamepad dialogue is open;
// the check below also hides it while that dialogue shows.
if(canvasSettings.activeInHierarchy==false && recommendedgamepadDlg.activeInHierarchy==false )
{
menuGUI.SetActive(true);
}
}
if(recommendedgamepadDlg.activeInHierarchy==true)
{
menuGUI.SetActive(false);
}
}
public void OnGUIs()
{
// Same help handling as Update, except that pressing Escape does not dismiss the help screen.
if(isHelp==true)
{
helpScreen.SetActive(true);
if(Input.anyKeyDown)
{
if(Input.GetKey(KeyCode.Escape))
{

}
else
{
isHelp=false;
}

}
}
}

public void Load ()
{

}
//--------------------------------- Loading Level after Splash Screen -------------------------------------//
public void onClickPlay()
{
// Loads the scene at build index 1.
Application.LoadLevel (1);
}
}
