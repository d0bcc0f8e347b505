namespace Prinelix.Language
{
	/// <summary>
	/// A language that can be chosen: its display name and the Resources path of its table.
	/// </summary>
	public class Language
	{
		private string _name;
		private string _path;

		public Language(string name, string path)
		{
			_name = name;
			_path = path;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public string Path
		{
			get
			{
				return _path;
			}
		}
	}
}
