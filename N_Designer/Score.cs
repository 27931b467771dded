/*
 * Pairs a ranking value with the index of the item it ranks.
 */
namespace N_Designer
{
    class Score
    {
        public float _score;
        public int _index;

        public Score(float score, int index)
        {
            _score = score;
            _index = index;
        }
    }
}
