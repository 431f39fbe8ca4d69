/*
 * Places the sky sprite above the bottom of the camera view and picks one of three sky looks with
 * a matching camera background color. When the sky leaves view, it hides itself and tells the
 * parallax to stop moving the other layers.
 */
using UnityEngine;

public class Sky_Controller : MonoBehaviour
{
    public SpriteRenderer spriteRenderer_Sky;
    public Sprite[] sprite_Sky = new Sprite[3];
    private Camera cam;
    public BackgroundParallax parallax;
    public GameObject gObj;
    private void Start()
    {
        cam = Camera.main;
        // The bottom edge of the viewport in world space plus 16 sets the sky's height; z of 10
        // keeps it behind nearer objects.
        transform.position = new Vector3(0f, 16 + cam.ViewportToWorldPoint(Vector3.zero).y, 10f);
        SetSkySprite_and_CamBG();
    }

    private void OnBecameInvisible()
    {
        gObj.SetActive(false);
        parallax.OnSkyBecameInvisible();
    }

    private void SetSkySprite_and_CamBG()
    {
        // The integer Range returns 1 to 4. Values 3 and 4 both fall to the default look, which
        // therefore comes up half the time.
        switch (Random.Range(1, 5))
        {
            case 1: spriteRenderer_Sky.sprite = sprite_Sky[1]; cam.backgroundColor = new Color(111 / 255f, 209 / 255f, 204 / 255f); break;
            case 2: spriteRenderer_Sky.sprite = sprite_Sky[2]; cam.backgroundColor = new Color(242 / 255f, 191 / 255f, 145 / 255f); break;
            default: spriteRenderer_Sky.sprite = sprite_Sky[0]; cam.backgroundColor = new Color(100 / 255f, 212 / 255f, 250 / 255f); break;
        }
    }
}
