/*
 * Floats its object upward at speed units per second, shrinks it from 0.4 seconds on, and at 1
 * second hides its parent. OnEnable resets everything for reuse.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnim : MonoBehaviour
{

    Vector3 direction;
    public float speed;

	float progress;

	Vector3 enablePosition;

	void OnEnable ()
	{
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		progress = 0;
	}
    // Use this for initialization
    void Start()
    {
        direction = Vector3.up;
    }

    // Update is called once per frame
    void Update()
    {

		Vector3 movement = speed * Time.deltaTime * direction;
		transform.position += movement;

		progress += Time.deltaTime;
		if (progress > 0.4f)
		{
			// Shrinking by 2 per second from scale 1 reaches 0 at 0.9 seconds.
			transform.localScale = Vector3.one * Mathf.Clamp01(transform.localScale.x - Time.deltaTime * 2);
		}

		if (progress >= 1f)
		{
			transform.parent.gameObject.SetActive(false);
		}

    }
}
