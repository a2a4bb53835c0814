using UnityEngine;



public class BackgroundResizer : MonoBehaviour
{


    public int standartX;
    public int standartY;


    void Start()
    {

        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr == null) return;  // no SpriteRenderer



        // Reset the objet scale for computations
        transform.localScale = new Vector3(1f, 1f, 1f);


        // get texture height and width
        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;

        // for a standard camera size of 5, this gives a world width of 10:

        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        // World width follows the aspect ratio. Orthographic size 5 on a 1080x1920 screen gives
        // height 10 and width 5.625.
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        // The scale is non-uniform: the sprite fills the screen exactly and its aspect ratio is
        // not kept.
        transform.localScale = new Vector2(worldScreenWidth / width, worldScreenHeight / height);
    }

    void Update()
    {

    }

}
