/*
 * Scrolls this renderer's main texture horizontally by 0.001 times speed per step. With no Player
 * object it scrolls every frame; otherwise it scrolls only in frames where the player moved right
 * since the previous frame while the phase is Run.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
    public float speed;

    private float offset;
    private Material currentMaterial;
	private bool isFase;
    private Vector3 currentPosition;
    private GameObject player;

    // Use this for initialization
    void Start()
    {
        this.currentMaterial = this.GetComponent<Renderer>().material;
        this.player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (this.player == null)
        {
            this.offset += 0.001f;
            this.currentMaterial.SetTextureOffset("_MainTex", new Vector2(this.offset * this.speed, 0f));
            return;
        }

        // currentPosition starts at the origin, so the first comparison is against x = 0.
        if (this.player.transform.position.x > this.currentPosition.x &&
			GameState.FaseStatus == FaseStatus.Run)
        {
            this.offset += 0.001f;
            this.currentMaterial.SetTextureOffset("_MainTex", new Vector2(this.offset * this.speed, 0f));
        }

        if (this.player != null)
            this.currentPosition = this.player.transform.position;
    }
}
