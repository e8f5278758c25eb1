/*
 * Turns toward the object named pinSpawner and moves at a constant 50 units per second along its
 * facing. On any collision it spawns the effect prefab and destroys itself.
 */
using UnityEngine;

public class HomingMissile : MonoBehaviour
{

    /// <summary>
    /// ミサイルの推進用Rigidbodyを取得する
    /// </summary>
    [SerializeField]
    private Rigidbody rigidBody;
    [SerializeField]
    private GameObject effect;
    [SerializeField]
    private GameObject target;

    // Use this for initialization
    void Start()
    {
        target = GameObject.Find("pinSpawner");
    }

    // Update is called once per frame
    void Update()
    {
        // The blend factor is Time.deltaTime, so each frame moves only a small fraction of the way
        // toward the target rotation.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime * 1.0f);
        var localForward = transform.TransformDirection(Vector3.forward);
        rigidBody.velocity = localForward * 50.0f;
    }

    void OnCollisionEnter(Collision collision)
    {
        Instantiate(effect, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
