/*
 * Holds plain data types for command-line parsing: SwitchResult records whether a switch appeared,
 * its minus form and trailing strings, CommandForm pairs an ID string with a post-string flag, and
 * CommandSubCharsSet holds allowed characters.
 */
using System.Collections;


namespace SevenZip.CommandLineParser
{
	public class SwitchResult
	{
		public bool ThereIs;
		public bool WithMinus;
        public ArrayList PostStrings = new ArrayList();
        public int PostCharIndex;

		public SwitchResult()
		{
            ThereIs = false;
		}
	}

	public class CommandForm
	{
		public string IDString = "";
		public bool PostStringMode = false;
		public CommandForm(string idString, bool postStringMode) 
		{
            IDString = idString;
            PostStringMode = postStringMode;
		}
	}

	internal class CommandSubCharsSet
	{
		public string Chars = "";
		public bool EmptyAllowed;
		public CommandSubCharsSet()
		{
		}
	}
}
