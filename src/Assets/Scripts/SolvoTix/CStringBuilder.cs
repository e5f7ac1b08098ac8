/*
 * Joins any number of values into one string, reusing a single StringBuilder per instance and
 * clearing it before each call. Instance lazily creates one shared object, so callers can build
 * strings without creating a new builder each time.
 */
using System.Text;

namespace SolvoTix
{
	public class CStringBuilder
	{
		private const int INITIAL_CAPACITY = 64;
		private readonly StringBuilder stringBuilder = new StringBuilder(INITIAL_CAPACITY);
		private static CStringBuilder _instance;

		public CStringBuilder()
		{
		}

		/// <summary>
		///     Used for something through clearing StringBuilder every time not instantiate as toString()
		/// </summary>
		public static CStringBuilder Instance {
			get {
				if( _instance == null)
					_instance = new CStringBuilder();

				return _instance;
			}
		}

		public string ToString( params object[] args ) {
			StringBuilder sb = stringBuilder;
			// Setting Length to zero discards the previous call's text. An empty args array
			// returns an empty string.
			sb.Length = 0;
			int count = args.Length;
			for( int i = 0; i < count; i++ ) {
				sb.Append(args[i]);
			}

			return sb.ToString();
		}

		public string ToString<T>( params T[] args ) {
			StringBuilder sb = stringBuilder;
			sb.Length = 0;
			int count = args.Length;
			for( int i = 0; i < count; i++ ) {
				sb.Append(args[i]);
			}

			return sb.ToString();
		}
	}
}
