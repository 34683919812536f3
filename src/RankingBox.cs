/*
 * Shows one leaderboard row. Each Set*RankingView method writes the rank, name and value into the
 * three Text fields and remembers the id and rank. For ranks 1 to 3 it swaps in a frame sprite,
 * blanks the rank number, raises the row to 140 units and moves the name and value texts to y =
 * -22. The three setters differ only in how they format the value: the one-shot score is a whole
 * number, while time and distance show two decimals. Start looks up the RankingMgr on the object
 * tagged "Ranking".
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingBox : MonoBehaviour
{
    //ランキング表示用のテキスト
    public Text _rankText;
    /// <summary>
    /// Receives the player name as given.
    /// </summary>
    public Text _nameText;
    /// <summary>
    /// Shows the score, time or distance, depending on which setter ran.
    /// </summary>
    public Text _scoreText;

    //ニフクラのランキング表示に必要な
    public string _id;
    /// <summary>
    /// One-based rank, stored before the local copy is shifted down.
    /// </summary>
    public int _rank;

    //1位、2位、3位背景用
    public Image _flame;
    /// <summary>
    /// Must hold at least three sprites, for ranks 1, 2 and 3 in that order.
    /// </summary>
    public Sprite[] _rankFlameSp;

    //ランキングMGGRのゲームオブジェを取得
    private GameObject _rankingObj;
    private RankingMgr _rankingMgr;

    /// <summary>
    /// The row's own RectTransform. Its height is raised for the top three.
    /// </summary>
    public RectTransform _rect;

    // Start is called before the first frame update
    void Start()
    {
        // A GameObject tagged "Ranking" that carries RankingMgr must exist when Start runs.
        _rankingObj = GameObject.FindGameObjectWithTag("Ranking");
        _rankingMgr = _rankingObj.GetComponent<RankingMgr>();
    }

    /// <summary>
    /// ランキングに表示するテキストをセットする
    /// </summary>
    /// <param name="id"></param>
    /// <param name="rank"></param>
    /// <param name="name"></param>
    /// <param name="score"></param>
    public void SetOneShotRankingView(string id, int rank, string name, int score)
    {
        // Set for every row. The top three later overwrite it with a space, because their frame
        // sprite marks the place instead.
        _rankText.text = rank.ToString();
        _nameText.text = name;
        _scoreText.text = score.ToString();

        _rank = rank;
        _id = id;
        // Shifted to zero-based so that ranks 1 to 3 index `_rankFlameSp` as 0 to 2. For example,
        // rank 2 becomes 1 and picks the second sprite. Rank 4 and below keep the default sprite
        // and layout.
        rank -= 1;
        if (rank == 0)
        {
            _flame.sprite = _rankFlameSp[0];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            // RectTransform.position is a world-space position, so -22 is a world y value, not an
            // anchored offset.
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
        if (rank == 1)
        {
            _flame.sprite = _rankFlameSp[1];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
        if (rank == 2)
        {
            _flame.sprite = _rankFlameSp[2];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
    }


    /// <summary>
    /// ランキングに表示するテキストをセットする
    /// </summary>
    /// <param name="id"></param>
    /// <param name="rank"></param>
    /// <param name="name"></param>
    /// <param name="time"></param>
    public void SetDogeRankingView(string id, int rank, string name, float time)
    {
        _rankText.text = rank.ToString();
        _nameText.text = name;
        // "f2" gives two decimals, so a time of 12.5 shows as "12.50".
        _scoreText.text = time.ToString("f2");

        _rank = rank;
        _id = id;
        // Zero-based again. Ranks 1 to 3 get the special frames.
        rank -= 1;
        if (rank == 0)
        {
            _flame.sprite = _rankFlameSp[0];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
        if (rank == 1)
        {
            _flame.sprite = _rankFlameSp[1];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
        if (rank == 2)
        {
            _flame.sprite = _rankFlameSp[2];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
    }
    /// <summary>
    /// High-speed variant. The distance is shown with two decimals, and the top three are styled
    /// the same way as in the other setters.
    /// </summary>
    public void SetHighSpeedRankingView(string id, int rank, string name, float distance)
    {
        _rankText.text = rank.ToString();
        _nameText.text = name;
        _scoreText.text = distance.ToString("f2");

        _rank = rank;
        _id = id;
        // Zero-based index into `_rankFlameSp` for ranks 1 to 3.
        rank -= 1;
        if (rank == 0)
        {
            _flame.sprite = _rankFlameSp[0];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
        if (rank == 1)
        {
            _flame.sprite = _rankFlameSp[1];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
        if (rank == 2)
        {
            _flame.sprite = _rankFlameSp[2];
            _rankText.text = " ";
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, 140);
            _nameText.rectTransform.position = new Vector2(_nameText.rectTransform.position.x, -22);
            _scoreText.rectTransform.position = new Vector2(_scoreText.rectTransform.position.x, -22);
        }
    }
}
