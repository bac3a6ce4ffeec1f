/*
 * Holds the positional words that follow a command name and gives indexed access to them; Get
 * throws on a bad index, while Has lets a caller test one first.
 */
using System;
using System.Collections.Generic;
using Mmo.Common.Utils;

namespace Mmo.Shell
{
	/// <summary>
	/// Arguments for a command line.
	/// </summary>
	public class CmdArguments
	{
		private List<String> items;

		public CmdArguments(List<String> items)
		{
			this.items = items;
		}

		public String Get(int index)
		{
			CheckIndex(index);
			return items[index];
		}

		private void CheckIndex(int index)
		{
			// The valid range is 0 to Count-1, so on an empty list every index throws.
			if (index < 0 || index > items.Count - 1)
			{
				throw new Exception("index error:" + index);
			}
		}

		public bool Has(int index)
		{
			return index > -1 && index < items.Count;
		}

		public override string ToString()
		{
			return "[items=" + ObjectUtils.NullSafeToString(items, true) + "]";
		}
	}
}
