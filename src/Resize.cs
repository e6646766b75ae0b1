using UnityEngine;

public class Resize : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ResizeBackGround();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ResizeBackGround()
    {
        SpriteRenderer rend = GetComponent<SpriteRenderer>();
        if (rend == null)
        {
            return;
        }

        //Reset the scale so that you can calculate the boundaries correctly
        transform.localScale = new Vector3(1, 1, 1);

        //Calculate the distance in world units you need to change in order to fill the whole screen
        float worldScreenHeight = Camera.main.orthographicSize * 2f;

        float worldScreenWidth = ((worldScreenHeight / Screen.height) * Screen.width);

        //Size of the sprite in world units
        float width = rend.sprite.bounds.size.x;
        float height = rend.sprite.bounds.size.y;

        Vector3 theScale = transform.localScale;
        theScale.x = worldScreenWidth / width;
        transform.localScale = theScale;

        Vector3 theScaleY = transform.localScale;
        theScaleY.y = (worldScreenHeight / height);
        transform.localScale = theScaleY;
    }
}
