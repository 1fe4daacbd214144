// Stand-in for the Facebook SDK for Unity: the answer handed to a FacebookDelegate.
namespace Facebook
{
	public class FBResult
	{
		public FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }

		public string Error { get; private set; }
	}
}
