using DG.Tweening;
using UnityEngine;

public class Auction : MonoBehaviour
{
    public static Auction instance;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        anim = GetComponent<Animator>();
    }

    // when delivered
    public void DeliveredAnimation()
    {
        anim.SetTrigger("delivered");
    }

}
