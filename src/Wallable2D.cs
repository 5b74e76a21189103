/*
 * Each physics step, casts short horizontal rays outward from both vertical edges of the attached
 * box collider and records whether any of them hits the selected layers on the right or on the
 * left.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Wallable2D : MonoBehaviour
{
    public LayerMask layers;
    private BoxCollider2D boxCollider;
    public float rayLength = 0.001f;

    public int numberRaycasts = 3;
    private static int numRays = 3;

    public bool WalledRight { get; private set; }
    public bool WalledLeft { get; private set; }
    public bool Walled { get { return WalledLeft || WalledRight; } }


    void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();
    }

    void FixedUpdate()
    {
        // The flags are cleared every step, so they reflect only this step's hits.
        WalledRight = false;
        WalledLeft = false;

        float rayX1 = transform.position.x + boxCollider.center.x - (boxCollider.size.x / 2);
        float rayX2 = transform.position.x + boxCollider.center.x + (boxCollider.size.x / 2);
        float vertOffset = boxCollider.size.y / 2;
        float rayY1 = transform.position.y + boxCollider.center.y + vertOffset;
        float rayY2 = transform.position.y + boxCollider.center.y - vertOffset;
        // The step is negative, so rays run from the top edge down; for example, a height of 1
        // with 3 rays gives a step of -0.5, placing rays at the top, middle and bottom.
        float rayStep = (rayY2-rayY1) / (numberRaycasts - 1);
        for (int i = 0; i< numberRaycasts; i ++)
        {
            RaycastHit2D hit1 = Physics2D.Raycast(new Vector2(rayX2, rayY1 + (rayStep * i)), Vector2.right, rayLength, layers.value);
            RaycastHit2D hit2 = Physics2D.Raycast(new Vector2(rayX1, rayY1 + (rayStep * i)), -Vector2.right, rayLength, layers.value);

            // The OR keeps a flag true once any ray in the loop has hit.
            WalledRight = WalledRight || hit1.collider != null;
            WalledLeft = WalledLeft || hit2.collider != null;
        }
    }
}
