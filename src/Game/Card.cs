using com.Veltavex.Game.Format;

namespace com.Veltavex.Game.Info
{
    public class Card
    {
        public CardType type;
        public int number;

        public void Setvalue(CardType type, int number)
        {
            this.type = type;
            this.number = number;
        }

        /// <summary>
        /// True when the type and the number match.
        /// </summary>
        public bool Compare(Card card)
        {
            return type == card.type && number == card.number;
        }
    }
}
