/*
 * Christmas tree shown after a card scan. OnInit places it at scale 2, five units ahead and turned
 * 180 degrees, and each frame spins treeTra about Y by 0.1 degrees. A click whose ray from the
 * ChristmasCamera hits map_scan_christmastreeobj opens the pieces award panel and destroys this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;


public class Map_scan_object : MonoBehaviour
{
    //底座
    public Transform treeTra;

    float rotY = 0;

    public virtual void OnInit()
    {

        this.transform.localScale = new Vector3(2f, 2f, 2f);
        this.transform.localPosition = new Vector3(0, 0f, 5);
        this.transform.localEulerAngles = new Vector3(10, 180, 0);

    }
    // Update is called once per frame
    void Update()
    {
        treeTra.rotation = Quaternion.Euler(180, rotY, 0);
        rotY += 0.1f;
        if (Input.GetMouseButtonDown(0))
        {
            Camera theCamera = GameObject.Find("ChristmasCamera").GetComponent<Camera>();
            Ray ray = theCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.name == "map_scan_christmastreeobj")
            {
                SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("map_scan_pieces_award", ResourceSource.lobby,Anchor.Center_Center,UILayer.Top,false);

                Destroy(gameObject);
            }
        }
    }
}
