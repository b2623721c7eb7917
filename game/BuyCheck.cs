/*
 * Dims this sprite to half alpha while the user's chips are below a price parsed from the
 * GetMoneyKey text. The price is read again each frame, and text that does not parse leaves the
 * color as it is.
 */
using UnityEngine;

public class BuyCheck : MonoBehaviour
{
    [SerializeField, Tooltip("例「boost_popup_cost_1」CSVで設定されている")] string GetMoneyKey = string.Empty;

    private int buyNum;

    private SpriteRenderer sr;
    private float alpha;
    private bool flag;

    // Use this for initialization
    private void Start()
        {
        sr = this.GetComponent<SpriteRenderer>();
        alpha = 1;
        buyNum = 1000000;
        }

    // Update is called once per frame
    private void Update()
        {
        AlphaChange();
        }

    //実際のデータ所持数を超えているか
    private void AlphaChange()
        {
        // A failed parse sets buyNum to 0, which replaces the value set in Start.
        flag = int.TryParse(VelriNex.App.GetLang(GetMoneyKey), out buyNum);
        if (flag == false) { return; }
        // With a price of 500, exactly 500 chips gives full alpha because the check is >=.
        if (VelriNex.User.chip >= buyNum)
            {
            alpha = 1;
            }
        else
            {
            alpha = 0.5f;
            }

        if (sr != null)
            {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
            }
        }
    }
