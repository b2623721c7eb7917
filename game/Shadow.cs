/*
 * Places this sprite at an offset from the enemy object and copies the enemy's color, like a
 * shadow. Start does the first placement, then forces posY_Lock on. After that, Y comes from the
 * enemy only once, and only if the lock was off in the inspector, while X follows the enemy every
 * frame. Update does nothing until initFlag is set, and Start sets it only when both the enemy and
 * this object's SpriteRenderer are present.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
    public bool initFlag;
    [SerializeField, Tooltip("キャラをここにあらかじめセット")] public GameObject enemy;

    //このオブジェクトの画像を指定
    private SpriteRenderer img;

    /// <summary>
    /// Y keeps its last value while posY_Lock is on.
    /// </summary>
    public Vector3 setPos; //目標地点

    [SerializeField, Tooltip("敵キャラのX座標からどれだけずらした位置に表示するかセッティング")] private float posOffset_X;

    [SerializeField, Tooltip("敵キャラのY座標からどれだけずらした位置に表示するかセッティング")] private float posOffset_Y;

    [SerializeField, Tooltip("ここにチェックがついていると、Y座標がロックされます")] public bool posY_Lock;

    // Use this for initialization
    private void Start()
        {
        //nullExceptionの可能性が。。。
        if (enemy == null) { GetColorLink(); return; }//nullだったらなんもしない
        // If enemy is null, img is never assigned, so the GetColorLink call above returns at once.
        img = this.GetComponent<SpriteRenderer>();
        //nullExceptionの可能性が。。。
        if (img == null) { GetColorLink(); return; }
        //設定をひとつづつ列挙するのが面倒、一つの関数にまとめる
        GetEnemyPos();//敵の位置を取得しsetPosに格納する関数
        GetColorLink();//自分を敵キャラの色に同調させるための関数
        // Example: enemy at y=2 with posOffset_Y -0.5 and the lock off in the inspector puts the
        // shadow at y=1.5, and it stays there from then on.
        transform.position = setPos;
        // Set only after the first GetEnemyPos, so that one call can still take Y from the enemy.
        posY_Lock = true;//Y座標はロック
        initFlag = true;
        }

    // Update is called once per frame
    private void Update()
        {
        //初期化フラグがたっていないと何もしない関数
        if (initFlag == false || enemy == null) { return; }
        // Reads enemy every frame; once enemy is destroyed the shadow stays where it was.
        GetEnemyPos();
        GetColorLink();
        transform.position = setPos;
        }

    //enemyの含まれる変数から敵キャラの現在位置情報を取得する。その情報をsetPosに格納する
    private void GetEnemyPos()
        {
        setPos.x = enemy.transform.position.x + posOffset_X;
        if (posY_Lock == false)
            {
            //Y値取得
            setPos.y = enemy.transform.position.y + posOffset_Y;
            }
        // Keeps this object's own depth instead of taking the enemy's z.
        setPos.z = this.transform.position.z;
        }

    //敵キャラの変身状態を取得して、自分と同調させる
    private void GetColorLink()
        {
        // Returns at once during Start's early exits, before img is set.
        if (enemy == null || img == null) { return; }
        //敵SprieteRendererを初期化
        SpriteRenderer enemyImg = enemy.GetComponent<SpriteRenderer>();
        //Nullだったら透明にして出力
        if (enemyImg == null)
            {
            // An enemy with no renderer or no sprite makes the shadow invisible instead of leaving
            // the old color.
            img.color = Color.clear;
            return;
            }
        if (enemyImg.sprite == null)
            {
            img.color = Color.clear;
            return;
            }
        // Copies alpha too, so a faded enemy fades its shadow.
        img.color = enemyImg.color;
        }
    }
