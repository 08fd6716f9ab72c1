using UnityEngine;

public class VSCruiseBackgroundMove : MonoBehaviour 
{
    public static float speed = 10f;
    
    private float posX;
    
    public float end = -8970f;
    public float start = 2950f;
    
	// Use this for initialization
	void Awake ()
	{
        posX = transform.localPosition.x;
	}

	// Use this for initialization
	void Start () 
	{
	 
	}
	
	// Update is called once per frame
	void Update () 
	{
        transform.localPosition -= new Vector3(0, speed * Time.deltaTime, 0);

        if (transform.localPosition.y < end)
        {
            transform.localPosition += new Vector3(0, start - end, 0);
        }
    }
}
