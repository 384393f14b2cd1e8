using UnityEngine;

public class MostTriggerHandler : MonoBehaviour
{
    private MostController controller;
    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponentInParent<MostController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        controller.Enter(other.gameObject, tag);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        controller.Exit(other.gameObject, tag);
    }
}
