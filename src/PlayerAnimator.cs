using UnityEngine;

/// <summary>
/// Drives the player's Animator: walking, the parry pose while the blade is out and the right
/// mouse button is held, and the parry flags of PlaerManager.
/// </summary>
public class PlayerAnimator : MonoBehaviour
{
    private const string IS_WALKING = "IsWalking";
    private const string IS_ZHEN = "IsZhen";
    private const string IS_ZHEN_1 = "IsZhen_1";
    private const string IS_ZHEN_2 = "IsZhen_2";
    private const string IS_ZHEN_3 = "IsZhen_3";
    private const string IS_ZHEN_4 = "IsZhen_4";

    [SerializeField] private Players players;
    [SerializeField] private WeaponHolder weaponHolder;
    [SerializeField] private PlaerManager plaerManager;

    private Animator animator;
    private bool isZhen;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        isZhen = weaponHolder.IsDaoing() && Input.GetMouseButton(1);
        animator.SetBool(IS_WALKING, players.IsWalking());
        animator.SetBool(IS_ZHEN, isZhen);
        animator.SetBool(IS_ZHEN_1, plaerManager.IsZhen_1());
        animator.SetBool(IS_ZHEN_2, plaerManager.IsZhen_2());
        animator.SetBool(IS_ZHEN_3, plaerManager.IsZhen_3());
        animator.SetBool(IS_ZHEN_4, plaerManager.IsZhen_4());
    }

    public bool IsZhen()
    {
        return isZhen;
    }
}
