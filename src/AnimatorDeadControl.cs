using UnityEngine;

/// <summary>
/// Destroys its GameObject once the layer 0 state passes 95% of its length.
/// </summary>
public class AnimatorDeadControl : MonoBehaviour
{
    private Animator Animator;

    // Use this for initialization
    void Start()
    {
        Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
