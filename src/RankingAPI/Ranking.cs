/*
 * Holds one ranking entry as public fields filled by the constructor: name, score, time, distance
 * and an id string.
 */
namespace RankingAPI
{
    //ランキング1件分の情報
    public class Ranking
    {
        public string _name;
        public int _score;
        public float _time;
        public float _distance;
        public string _id;

        public Ranking(string name, int score, float time, float distance, string id)
        {
            _id = id;
            _name = name;
            _score = score;
            _time = time;
            _distance = distance;
        }
    }
}
