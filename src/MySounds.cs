/*
 * Makes a fresh AudioManager from the audioManager prefab for each Play and calls the method
 * picked by the sound name. It then returns that instance's idSound, which callers keep and later
 * pass to Stop.
 */
using UnityEngine;

/// <summary>
/// Plays a named sound on its own AudioManager instance and returns that instance's idSound.
/// </summary>
public class MySounds : MonoBehaviour
{
    [SerializeField]
    public GameObject audioManager;

    /// <summary>
    /// Plays nothing and returns -1 while the volume is off.
    /// </summary>
    public int Play(string sound, char side)
    {
        if (!GlobalData.volume)
        {
            return -1;
        }
        // The instance is created before the name is checked, so a name outside the switch still
        // makes one and returns its idSound without calling any sound method.
        AudioManager am = Instantiate(audioManager).GetComponent<AudioManager>();
        switch (sound)
        {
            // side is passed only to the unit sound; every other case ignores it.
            case "unit": am.Unit(side); break;
            case "kick": am.Kick(); break;
            case "applause": am.Applause(); break;
            case "tires": am.Tires(); break;
            case "conus": am.Conus(); break;
            case "corner door": am.CornerDoor(); break;
            case "prison door": am.PrisonDoor(); break;
            case "barrier": am.Barrier(); break;
            case "drop cubes": am.DropCubes(); break;
            case "points": am.Points(); break;
            case "swing": am.Swing(); break;
            case "smash car": am.SmashCar(); break;
            case "click back": am.ClickBack(); break;
            case "click arrow": am.ClickArrow(); break;
            case "click toggle": am.ClickToggle(); break;
            case "beep": am.Beep(); break;
            case "rocket fly": am.RocketFly(); break;
            case "explosion": am.Explosion(); break;
            case "bg": am.Bg(); break;
            default: break;
        }
        return am.idSound;
    }

    /// <summary>
    /// Searches every AudioManager object in the scene, so each instance whose idSound matches id
    /// is stopped.
    /// </summary>
    public void Stop(int id)
    {
        foreach (AudioManager am in FindObjectsOfType<AudioManager>())
        {
            if (am.idSound == id)
            {
                am.Stop();
            }
        }
    }
}
