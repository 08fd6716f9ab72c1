/*
 * Shows an asteroid sprite that stays hidden until Fly is called. Fly places it just past the left
 * screen edge and gives it a random sprite, angle, spin and velocity, then sets inFly. Update
 * spins and moves it each frame until it passes the right edge, where it hides itself and goes
 * back to its start point. The manager's loops read inFly to find idle asteroids.
 */
using UnityEngine;

public class VSEndlessAsteroid : MonoBehaviour
{
    public CibaCameraScreenAdjust   cameraScreen;
    public Sprite[]                 sprites;   
    public int                      groupId;
    public bool                     inFly;
    
    private float       _rotateSpeed;
    private Vector3     _orignPos;
    private Vector3     _vec = new Vector3();

    void Awake()
    {
        gameObject.SetActive(false);
        inFly = false;
    }

    public void Fly()
    {
        Vector3     aPos =  transform.localPosition;
        // The 50-unit margin past half the screen width keeps the spawn point off-screen.
        aPos.x           = -cameraScreen.screenHalfWidth - 50f;
        transform.localPosition = _orignPos = aPos;

        gameObject.SetActive(true);

        int     aIndex  = Random.Range(0, sprites.Length);
        GetComponent<SpriteRenderer>().sprite = sprites[aIndex];
        transform.eulerAngles = new Vector3(0f, 0f, Random.Range(0, 360));

        // A sprite index above 4 gets the faster spin (40–59) and horizontal speed (60–89), while
        // lower indices get 10–19 and 20–39, because integer Random.Range excludes its maximum.
        _rotateSpeed    = (aIndex>4) ? Random.Range(40, 60) : Random.Range(10, 20);
        _vec.x          = (aIndex > 4) ? Random.Range(60, 90) : Random.Range(20, 40);
        _vec.z          = 0f;
        // Vertical drift is 2 to 4 units per second, up or down with even odds.
        _vec.y          = Random.Range(0, 2) != 0 ? -Random.Range(2, 5) : Random.Range(2, 5);

        inFly           = true;
    }

    void Update()
    {
        if (inFly)
        {
            transform.Rotate(new Vector3(0f, 0f, -_rotateSpeed * Time.deltaTime));
            transform.localPosition  += Time.deltaTime * _vec;

            // The exit test uses the same 50-unit margin as the spawn, so the asteroid is
            // off-screen both when it appears and when it is reset.
            if (transform.localPosition.x > cameraScreen.screenHalfWidth + 50f)
            {
                inFly = false;
                transform.localPosition     = _orignPos;   
                gameObject.SetActive(false);
            }
        }
    }
}
