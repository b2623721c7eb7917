/*
 * Makes this UI element's RectTransform size follow its parent's size. Setting runs at start and
 * on inspector edits. It looks up both RectTransforms from the hierarchy, records their sizes and
 * copies the parent's sizeDelta. After that, Update copies the size every frame as long as a
 * parent object is set.
 */
using UnityEngine;

public class AutoScale : MonoBehaviour
{
    // 親オブジェクト
    [SerializeField] private GameObject parentObject;

    //この自分のスクリプトがついている、UIオブジェクト
    [SerializeField] private RectTransform rect;

    //表示するUIのサイズ
    [SerializeField] private Vector2 rectSizeDelta;

    //リンク元
    // 親オブジェクトのサイズ情報
    [SerializeField] private RectTransform bRect;

    //表示するUIのサイズ
    [SerializeField] private Vector2 bRectSizeDelta;

    private void OnValidate()
        {
        Setting();
        }

    // Use this for initialization
    private void Start()
        {
        Setting();
        }

    // Update is called once per frame
    private void Update()
        {
        ObjectScaleSetting();
        }

    private void ObjectScaleSetting()
        {
        if (parentObject != null)
            {
            rect.sizeDelta = bRect.sizeDelta;
            }
        }

    //設定を行う関数、他で何度も呼ばれる可能性が高い、重い場合は独自関数づくる
    private void Setting()
        {
        // At the scene root, transform.parent is null and this line throws.
        parentObject = transform.parent.gameObject;

        //親オブジェクトに命中
        bRect = parentObject.GetComponent<RectTransform>();

        //自分のオブジェクトから始める
        rect = GetComponent<RectTransform>();
        // Records this element's own size before the copy below overwrites it.
        rectSizeDelta = rect.sizeDelta;

        bRectSizeDelta = bRect.sizeDelta;
        rect.sizeDelta = bRect.sizeDelta;
        }
    }
