/*
 * Describes what a PIN keypad button does when clicked: type its digit character, or clear, cancel
 * or confirm the entry.
 */
using System;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    class TagPin
    {
		public enum Results { Char, Clear, Cancel, Ok }
		Results result;
		char ch;

		public TagPin(Results result) 
		{ 
			this.result = result; 
		}
		
		public TagPin(char ch) : this(Results.Char) 
		{ 
			this.ch = ch; 
		}
		
		public Results Result { get { return result; } }
		public char Ch { get { return ch; } }
	}
}
