/*
 * Shows three skill slot buttons with icons loaded from Resources and their MP costs read from
 * skillManager. SkillManager attaches the click handlers through RegistrySlotCallbackMethod. Slots
 * start hidden and appear only once ChangeImage gives them a texture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SkillViewer : MonoBehaviour
{
    [SerializeField] private SkillManager skillManager;
    [SerializeField] private Button[] slots = new Button[3]; // 3
    private int importSlotNumber = 0;

    [SerializeField] private Text[] mpView = new Text[3];
    // Start is called before the first frame update
    void Start()
    {

        for (int i = 0; i < 3; ++i)
        {
            slots[i].gameObject.SetActive(false);
        }


        // With index -1, each call fills the next free slot, so these three icons land in slots 0,
        // 1 and 2 in this order.
        ChangeImage("Model/Tex/icon_kyodaika", -1);
        ChangeImage("Model/Tex/icon_spread", -1);
        ChangeImage("Model/Tex/icon_rapid", -1);

        mpView[0].text = skillManager.GetSkillCost(0).ToString();
        mpView[1].text = skillManager.GetSkillCost(1).ToString();
        mpView[2].text = skillManager.GetSkillCost(2).ToString();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //画像取得はリソースフォルダから
    public void ChangeImage(string path, int index = -1)
    {
        //スロットがもういっぱい
        if(index >= 3)
        {
            return;
        }

        Texture2D targetTexture = Resources.Load(path) as Texture2D;

        if (index != -1)
        {
            SetTexture(targetTexture, index);
        }
        else
        {
            if(importSlotNumber >= 3) return;
            SetTexture(targetTexture, importSlotNumber);
        }
       
        // The automatic slot counter advances on every call that gets this far, including calls
        // with an explicit index.
        ++importSlotNumber;
    }

    private void SetTexture(Texture2D texture, int index)
    {
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        slots[index].image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        slots[index].gameObject.SetActive(true);
    }


    public void RegistrySlotCallbackMethod(UnityAction slotEvent, int index)
    {
        slots[index].onClick.AddListener(slotEvent);
    }
}
