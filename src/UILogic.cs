/*
 * Static facade over the scene's HandleUI component: each call forwards to it and does nothing
 * when no object named HandleUI was found.
 */
using UnityEngine;

public static class UILogic
{
    /// <summary>
    /// Looked up once, when the class is first used; the cached references go stale if that object
    /// is replaced.
    /// </summary>
    private static GameObject goHandleUI = GameObject.Find("HandleUI");
    private static HandleUI sHandleUI = goHandleUI != null ? goHandleUI.GetComponent<HandleUI>() : null;

    /// <summary>
    /// Repeats the lookup; call it once a new HandleUI object exists.
    /// </summary>
    public static void resetHandle()
    {
        goHandleUI = GameObject.Find("HandleUI");
        sHandleUI = goHandleUI != null ? goHandleUI.GetComponent<HandleUI>() : null;
    }

    public static void updateUI ()
    {
       
    }

    public static void updateHealth()
    {
        if (sHandleUI != null)
        {
            sHandleUI.updateHealth();
        }
    }
    public static void blinkPower(bool error = false)
    {
        if (sHandleUI != null)
        {
            sHandleUI.blinkPower(error);
        }
    }

    public static void updateHabilidades()
    {
        if (sHandleUI != null)
        {
            sHandleUI.asignHabilidades();
        }
    }

    public static void showPopupInfo(string _title, string _desc, Sprite sprite)
    {
        if (sHandleUI != null)
        {
            sHandleUI.showPopupInfo(_title, _desc, sprite);
        }
    }

    public static void hidePopupInfo()
    {
        if (sHandleUI != null)
        {
            sHandleUI.hidePopupInfo();
        }
    }
}
