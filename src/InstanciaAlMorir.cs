using UnityEngine;

public class InstanciaAlMorir : MonoBehaviour
{
    public GameObject goInstancia;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    
    /// <summary>
    /// This loads the main menu whenever this object is destroyed, for any reason.
    /// </summary>
    void OnDestroy()
    {

        Application.LoadLevel("menuMain");
    }
    


}
