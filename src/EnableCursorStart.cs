using UnityEngine;

public class EnableCursorStart: MonoBehaviour
{
    public bool enable = true;
    // Use this for initialization
    void Start()
    {
        // This is applied only once. Changing enable later has no effect.
        Cursor.visible = enable;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
