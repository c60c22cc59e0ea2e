using UnityEngine;

public class TouchEffect : MonoBehaviour
{
    [SerializeField] private GameObject vfx;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Demo();
    }

    void InstanceVFX(GameObject vfx)
    {
        Vector3 position = Input.mousePosition;

        //カメラのZ位置を相殺
        position.z = 10.0f;

        //マウス座標を3次元座標に変換
        position = Camera.main.ScreenToWorldPoint(position);

        // A new effect is created every frame while the button or a touch is held.
        Instantiate(vfx, position, Quaternion.identity);


    }

    void Demo()
    {
        //スマートフォンは一つのPINのみ
        if (!Application.isMobilePlatform)
        {
            //左クリック
            if (Input.GetMouseButton(0))
            {
                //エフェクトの実体化
                InstanceVFX(vfx);
            }
        }
        else
        {
            if(Input.touchCount != 0)
            {
                InstanceVFX(vfx);
            }
        }

    }

}
