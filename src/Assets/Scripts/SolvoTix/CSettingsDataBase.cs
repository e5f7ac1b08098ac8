/*
 * Base for one serializable settings group: Clone makes a shallow memberwise copy, and Apply does
 * nothing unless overridden.
 */
using System;

namespace SolvoTix
{
	[Serializable]
	public abstract class CSettingsDataBase : ICloneable
	{
		protected CSettingsDataBase()
		{
		}

		public virtual void Apply()
		{
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		public abstract void LoadDefaults();
	}
}
