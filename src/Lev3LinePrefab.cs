/*
 * Scrolls its box up at the manager's LineSpeed units per second until StopMoving is set. On any
 * trigger entry it deactivates itself and hands itself to the manager, which repositions, restyles
 * and reactivates it.
 */
using UnityEngine;

public class Lev3LinePrefab : MonoBehaviour
{
    public bool StopMoving; 
    public Lev3LevelManager manager;
    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        gameObject.SetActive(false);
        manager.MoveBoxToTheEnd(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (!StopMoving)
        {
            ScrollUp();
        }
    }

    private void ScrollUp()
    {
        transform.position += Vector3.up * manager.LineSpeed * Time.deltaTime;
    }

    public void DoStuff()
    {
    }
}
