/*
 * Moves the object straight ahead, facing the destino point at its own height, at the speed from
 * Atributos or at 1 without it, while spinning a child named mesh around its up axis.
 */
using UnityEngine;

public class MoverAdelante: MonoBehaviour
{
    private Atributos aiAtributos;
    Transform mesh;
    public Vector3 destino = new Vector3(0,0,0);
    private float fvelocidad = 1.0f;
    public float rotationSpeed = 1.0f;

    // Use this for initialization
    void Start()
    {
        aiAtributos = gameObject.GetComponent<Atributos>();

        Vector3 pos2D = new Vector3(destino.x, this.transform.position.y, destino.z);
        this.transform.LookAt(pos2D);
        mesh = transform.FindChild("mesh");
        // rotationSpeed becomes a random value between itself and three times itself, so a value
        // of 1 becomes 1 to 3.
        this.rotationSpeed += Random.Range(0, this.rotationSpeed *2);
    }

    // Update is called once per frame
    void Update()
    {
        if (aiAtributos != null)
        {
            fvelocidad = aiAtributos.getVelocidad();
        }
        gameObject.transform.Translate(Vector3.forward * Time.deltaTime * fvelocidad);
        
        if (mesh != null)
        {
            mesh.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);
        }        
    }
}
