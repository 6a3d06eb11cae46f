/*
 * Moves a record marker straight up each frame at ScrollingSpeed while StopMoving is false and
 * Direction is 0. It deactivates itself once it climbs past manager.TopRightCameraPos.y, and
 * SetValue empties its TextMesh label.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Lev5RecordScript : MonoBehaviour
{
    #region Variable
    public bool StopMoving;
    public GameObject CurrentPlayer;
    public Lev5Manager manager;
    /// <summary>
    /// Units per second; the marker rises faster than a power-up, whose default speed is 1.5.
    /// </summary>
    public float ScrollingSpeed = 2.5f;
    public int Direction;
    public GameObject RecordValue;
    #endregion Variable

    public void SetValue(int Record)
    {
        RecordValue.GetComponent<TextMesh>().text = string.Empty;
    }

    void Update()
    {
        if (!StopMoving)
        {
            if (this.gameObject.activeSelf)
            {
                ScrollUp();
            }
        }
    }

    #region Moving the power up
    void ScrollUp()
    {
        if (Direction == 0)
        {
            this.transform.position += Vector3.up * Time.deltaTime * ScrollingSpeed;

            Vector3 visiblePos = Camera.main.WorldToViewportPoint(this.transform.position);
            bool isVisible = visiblePos.z > 0f && visiblePos.x > 0f && visiblePos.x < 1f && visiblePos.y > 0f && visiblePos.y < 1f;

            // Deactivates itself directly, unlike the power-up, which goes through
            // manager.DisablePowerUp.
            if (this.transform.position.y > this.manager.TopRightCameraPos.y)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
        }
    }
    #endregion Moving the power up
}
