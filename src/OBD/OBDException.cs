using System;

namespace OBD
{
	/// <summary>
	/// A failure on the vehicle side: a negative or missing answer from the module, or an interface error.
	/// </summary>
	public class OBDException : Exception
	{
		public OBDException(string message) : base(message)
		{
		}
	}
}
