/*
 * On Start, makes sure there is one object named PunSupportLogger carrying a SupportLogging
 * component. It looks the object up by name, and only when none is found does it create one, mark
 * it to survive scene loads and copy LogTrafficStats onto the new component.
 */
using UnityEngine;



/// <summary>
/// This component eases getting feedback and logs from users (e.g. on Android).
/// It creates a GameObject with a SupportLogging component, unless one exists already.
/// </summary>
/// <remarks>
/// Be aware that the created logging object stays active when you change scenes. It also doesn't destroy in that case.
/// If you need to capture a scene specific log, implement a new component similar to this one,
/// which doesn't DontDestroyOnLoad().
///
/// If you prepare a really special build, you could exclude this component from your project.
/// </remarks>
public class SupportLogger : MonoBehaviour
{
    /// <summary>Passed on to the created SupportLogging component.</summary>
    public bool LogTrafficStats = true;

    public void Start()
    {
        GameObject logObj = GameObject.Find("PunSupportLogger");
        // An object that already exists is left as it is, so the LogTrafficStats setting of a
        // later SupportLogger is not applied to it; GameObject.Find sees only active objects.
        if (logObj == null)
        {
            logObj = new GameObject("PunSupportLogger");
            DontDestroyOnLoad(logObj);

            SupportLogging logger = logObj.AddComponent<SupportLogging>();
            logger.LogTrafficStats = this.LogTrafficStats;
        }
    }
}
