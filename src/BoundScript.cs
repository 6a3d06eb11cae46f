using UnityEngine;
using System.Collections;

public class BoundScript : MonoBehaviour 
{
		// Use this for initialization
		void Start () 
		{
	
		}

		// Update is called once per frame
		void Update () 
		{
	
		}
	
		/// <summary>
		/// Any object that collides with a bound turns green and is destroyed 0.5 s later.
		/// </summary>
		void OnCollisionEnter2D(Collision2D coll)
		{
			coll.gameObject.GetComponent<SpriteRenderer>().color = Color.green;
            StartCoroutine(DestroyBall(coll.gameObject));
		}

        IEnumerator DestroyBall(GameObject ball)
        {
            yield return new WaitForSeconds(0.5f);
            Destroy(ball);
        }
}
