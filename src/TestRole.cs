/*
 * Drives the Animator found under the player from outside calls for weapon, movement and shooting,
 * caching it in Awake.
 */
using UnityEngine;
public class TestRole : MonoBehaviour
{
    public GameObject player;
    protected Animator animator;
    void Awake()
    {
        // The search covers player and its children, so the Animator may sit on a child model.
        animator = player.GetComponentInChildren<Animator>();
    }
	public void ChangeGun(int index)
	{
		animator.SetInteger("WeaponType", index);
		animator.SetTrigger("ChangeGun");
	}

	public void SetMove(bool isMove)
	{
		animator.SetBool("isMoving", isMove);
	}

	public void SetShoot(bool isShoot)
	{
		animator.SetBool("isShooting", isShoot);
	}
}
