using UnityEngine;

public class FlyingDigits : MonoBehaviour
{
	public float speed;
	public float maxHeight;
	float y;
	// Use this for initialization
	void Start ()
	{
		maxHeight += transform.position.y;
	}
    
	// Update is called once per frame
	void Update ()
	{
		transform.position += Vector3.up * speed * Time.deltaTime;
		if(transform.position.y>=maxHeight)
		{
			Destroy(gameObject);
		}
	}
}
