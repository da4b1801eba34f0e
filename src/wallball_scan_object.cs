/*
 * Spins a 3D object shown after a successful scan. Clicking it opens the piece award panel and
 * removes the object.
 */
using UnityEngine;

public class wallball_scan_object : MonoBehaviour
{
    public Transform treeTra;
    public virtual void OnInit()
    {
        transform.localScale = new Vector3(2f, 2f, 2f);
        transform.localPosition = new Vector3(0, 0, 5);
        transform.localEulerAngles = new Vector3(10, 180, 0);
    }

    float rotY = 0;
    void Update()
    {
        treeTra.rotation = Quaternion.Euler(180, rotY, 0);
        // Adds 0.1 degree each frame, so the spin speed follows the frame rate.
        rotY += 0.1f;


        if (Input.GetMouseButtonDown(0))
        {

            //获取点击相机
            var click_camera = GameObject.Find("ChristmasCamera").GetComponent<Camera>();

            RaycastHit hit;
            Ray ray = click_camera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {

                // Only a hit on the collider with this exact object name counts; other hits are
                // ignored.
                if (hit.collider.gameObject.name == "wallball_scan_christmastreeobj")
                {
                    SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("wallball_pieces_award", ResourceSource.game, Anchor.Center_Center);
                    Destroy(this.gameObject);

                }
            }
        }
    }
}
