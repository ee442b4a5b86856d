/*
 * Carries one value of any type to event handlers. ChooseLanguage uses it for the chosen name and
 * culture pair.
 */
using System;

namespace Setup
{
	public sealed class DataEventArgs<TData> : EventArgs
	{
		private readonly TData _data;
		public DataEventArgs(TData data)
		{
			_data = data;
		}
		public TData Data
		{
			get
			{
				return _data;
			}
		}

		public override string ToString()
		{
			return _data.ToString();
		}
	}
}
