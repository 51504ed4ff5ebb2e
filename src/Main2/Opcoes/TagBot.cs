/*
 * Carries one ResultsBot kind, with a char or decimal payload when built from one of those.
 */
using System;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    class TagBot
    {
        ResultsBot result;
        char ch;
        decimal value;

        public TagBot(ResultsBot result)
        {
            this.result = result;
        }

        /// <summary>
        /// Fields that no constructor sets keep their defaults, '\0' or 0.
        /// </summary>
        public TagBot(char ch) : this(ResultsBot.Char)
        {
            this.ch = ch;
        }

        public TagBot(decimal value) : this(ResultsBot.Value)
        {
            this.value = value;
        }

        public ResultsBot Result { get { return result; } }
        public char Ch { get { return ch; } }
        public decimal Value { get { return value; } }
    }
}
