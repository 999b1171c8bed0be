using UnityEngine;

public class FollowObjectPF : MonoBehaviour
{
    public Transform tDestino;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While tDestino is null, this logs an error every frame.
        if (tDestino == null)
        {
            Debug.LogError("No se ha definido un destino para el script FollowObjectPF");
        }
        else
        {
            // The agent is looked up on every frame.
            transform.GetComponent<NavMeshAgent>().destination = tDestino.position;
        }
    }
}
