using UnityEngine;

/// <summary>
/// Walks the player with W/A/S/D and turns it toward the way it walks. JijiaJiashi and TankJiashi
/// read IsWalking and hold it still through canMove and rotateSpeed.
/// </summary>
public class Players : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 7f;
    public bool canMove = true;
    public float rotateSpeed = 30f;

    private bool isWalking;

    void Update()
    {
        Vector3 moveDir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")).normalized;
        isWalking = canMove && moveDir != Vector3.zero;
        if (isWalking)
        {
            transform.position += moveDir * moveSpeed * Time.deltaTime;
            // A rotateSpeed of 0 keeps the current facing.
            transform.forward = Vector3.Slerp(transform.forward, moveDir, Time.deltaTime * rotateSpeed);
        }
    }

    public bool IsWalking()
    {
        return isWalking;
    }
}
