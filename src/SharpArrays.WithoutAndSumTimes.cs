namespace Garvirel
{
	sealed internal partial class SharpArrays
	{
		/// <summary>
		/// Each cell of b is looked up on its own, so the result has exactly b's shape. The 1-based
		/// convention of the scalar overload carries into every cell.
		/// </summary>
		public static global::System.Int32[,] IndexOf(global::System.Double[] a, global::System.Double[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Int32[bRows, bCols];
			for (var row = 0; row < bRows; row++)
			{
				for (var col = 0; col < bCols; col++)
				{
					// Double equality is exact here. A NaN cell never equals any element of a, so
					// it always gets a.Length + 1.
					result[row, col] = IndexOf(a, b[row, col]);
				}
			}
			return result;
		}
		//Returns the index of the first instance of b in a. If a contains
		//no instances of b, the length of a plus one is returned.
		public static global::System.Int32 IndexOf(global::System.Char[] a, global::System.Char b)
		{
			// The scan runs from the front and stops at the first hit, so duplicates in a never
			// change the answer. Only the earliest position is reported.
			for (var index = 0; index < a.Length; index++)
			{
				if (a[index] == b)
				{
					// The position is 1-based: a match in the first slot yields 1, not 0. Callers
					// that index a directly must subtract one.
					return index + 1;
				}
			}
			// On a miss this is one past the last valid 1-based position. For a of length 4, a
			// miss returns 5. An empty a always returns 1.
			return a.Length + 1;
		}
		public static global::System.Int32[] IndexOf(global::System.Char[] a, global::System.Char[] b)
		{
			var result = new global::System.Int32[b.Length];
			for (var i = 0; i < b.Length; i++)
			{
				// Looking b[i] up in b itself finds the first position of the same value within b.
				// Subtracting one turns that 1-based position into a 0-based index that can be
				// compared with i.
				var last = IndexOf(b, b[i]) - 1;
				// When the first occurrence lies before i, this value was already looked up. Its
				// stored answer is copied, which saves a scan of a for each repeated value. The
				// earlier slot is always filled by then, because the loop runs left to right.
				if (last < i)
				{
					// The copied value was computed against a, not b. For a = "xy" and b = "yzy",
					// the third slot copies the first and both hold 2.
					result[i] = result[last];
				}
				else
				{
					// This is the first time b[i] appears in b, so a is searched for real.
					result[i] = IndexOf(a, b[i]);
				}
			}
			return result;
		}
		//Returns the index of the first instance of b in a. If b is not in a,
		//the length of a plus one is returned.
		public static global::System.Int32[,] IndexOf(global::System.Char[] a, global::System.Char[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Int32[bRows, bCols];
			for (var row = 0; row < bRows; row++)
			{
				for (var col = 0; col < bCols; col++)
				{
					result[row, col] = IndexOf(a, b[row, col]);
				}
			}
			return result;
		}
		public static global::System.Int32 IndexOf(global::System.Boolean[] a, global::System.Boolean b)
		{
			for (var index = 0; index < a.Length; index++)
			{
				if (a[index] == b)
				{
					return index + 1;
				}
			}
			return a.Length + 1;
		}
		public static global::System.Int32[] IndexOf(global::System.Boolean[] a, global::System.Boolean[] b)
		{
			var result = new global::System.Int32[b.Length];
			for (var i = 0; i < b.Length; i++)
			{
				// The same reuse of earlier answers as the character overload. With only two
				// possible values, at most two real scans of a happen, whatever the length of b.
				var last = IndexOf(b, b[i]) - 1;
				if (last < i)
				{
					result[i] = result[last];
				}
				else
				{
					result[i] = IndexOf(a, b[i]);
				}
			}
			return result;
		}
		public static global::System.Int32[,] IndexOf(global::System.Boolean[] a, global::System.Boolean[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Int32[bRows, bCols];
			for (var row = 0; row < bRows; row++)
			{
				for (var col = 0; col < bCols; col++)
				{
					result[row, col] = IndexOf(a, b[row, col]);
				}
			}
			return result;
		}
		public static global::System.Int32 IndexOf(global::System.Int32[] a, global::System.Boolean b)
		{
			for (var index = 0; index < a.Length; index++)
			{
				// The flag is turned into 1 for true and 0 for false before comparing. A true
				// therefore matches only a 1 in a, and a false matches only a 0.
				if (a[index] == global::System.Convert.ToInt32(b, global::System.Globalization.CultureInfo.InvariantCulture))
				{
					return index + 1;
				}
			}
			return a.Length + 1;
		}
		public static global::System.Int32[] IndexOf(global::System.Int32[] a, global::System.Boolean[] b)
		{
			var result = new global::System.Int32[b.Length];
			for (var i = 0; i < b.Length; i++)
			{
				// Repeats are found by searching b itself, so at most two distinct lookups into a
				// take place.
				var last = IndexOf(b, b[i]) - 1;
				if (last < i)
				{
					result[i] = result[last];
				}
				else
				{
					result[i] = IndexOf(a, b[i]);
				}
			}
			return result;
		}
		public static global::System.Int32[,] IndexOf(global::System.Int32[] a, global::System.Boolean[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Int32[bRows, bCols];
			for (var row = 0; row < bRows; row++)
			{
				for (var col = 0; col < bCols; col++)
				{
					result[row, col] = IndexOf(a, b[row, col]);
				}
			}
			return result;
		}
		public static global::System.Int32 IndexOf(global::System.Boolean[] a, global::System.Int32 b)
		{
			for (var index = 0; index < a.Length; index++)
			{
				// Each flag in a becomes 1 or 0 first. Any other number in b can never match and
				// always yields a.Length + 1.
				if (global::System.Convert.ToInt32(a[index], global::System.Globalization.CultureInfo.InvariantCulture) == b)
				{
					return index + 1;
				}
			}
			return a.Length + 1;
		}
		public static global::System.Int32[] IndexOf(global::System.Boolean[] a, global::System.Int32[] b)
		{
			var result = new global::System.Int32[b.Length];
			for (var i = 0; i < b.Length; i++)
			{
				// Repeated numbers in b reuse the answer stored at their first position in b
				// rather than scanning a again.
				var last = IndexOf(b, b[i]) - 1;
				if (last < i)
				{
					result[i] = result[last];
				}
				else
				{
					result[i] = IndexOf(a, b[i]);
				}
			}
			return result;
		}
		public static global::System.Int32[,] IndexOf(global::System.Boolean[] a, global::System.Int32[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Int32[bRows, bCols];
			for (var row = 0; row < bRows; row++)
			{
				for (var col = 0; col < bCols; col++)
				{
					result[row, col] = IndexOf(a, b[row, col]);
				}
			}
			return result;
		}
		//Returns the index of the first instance of b in a. If a contains
		//no instances of b, the length of a plus one is returned.
		public static global::System.Int32 IndexOf(global::System.String[] a, global::System.String b)
		{
			for (var index = 0; index < a.Length; index++)
			{
				// String == compares contents, not references, so equal text stored in different
				// instances still matches. Two nulls compare equal, and a null never matches a
				// non-null string.
				if (a[index] == b)
				{
					return index + 1;
				}
			}
			return a.Length + 1;
		}
		//Returns the index of the first instance of b in a. If a contains
		//no instances of b, the length of a plus one is returned.
		public static global::System.Int32[] IndexOf(global::System.String[] a, global::System.String[] b)
		{
			var result = new global::System.Int32[b.Length];
			for (var i = 0; i < b.Length; i++)
			{
				// Duplicate strings in b reuse the earlier result. With many repeats this avoids
				// rescanning a for each one.
				var last = IndexOf(b, b[i]) - 1;
				if (last < i)
				{
					result[i] = result[last];
				}
				else
				{
					result[i] = IndexOf(a, b[i]);
				}
			}
			return result;
		}
		//Returns the index of the first instance of b in a. If a contains
		//no instances of b, the length of a plus one is returned.
		public static global::System.Int32[,] IndexOf(global::System.String[] a, global::System.String[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Int32[bRows, bCols];
			for (var row = 0; row < bRows; row++)
			{
				for (var col = 0; col < bCols; col++)
				{
					result[row, col] = IndexOf(a, b[row, col]);
				}
			}
			return result;
		}
		//Returns a copy of data, with each instance of remove removed.
		public static global::System.Int32[] Without(global::System.Int32 data, global::System.Int32 remove)
		{
			// With a single value, the result is either empty or a one-element array holding data.
			// The value is never dropped partially.
			if (data == remove)
			{
				//Do not add the item.
				return new global::System.Int32[] { };
			}
			//Add the item.
			return new[] { data };
		}
		public static global::System.Int32[] Without(global::System.Int32[] data, global::System.Int32 remove)
		{
			// This builds one flag per element of data, keeping the element when it differs from
			// remove. The flags and data then go to Compress together, so both arrays must stay
			// the same length.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// Because != is used, a NaN in double data is never equal to remove and is always
				// kept.
				expression[i] = ToAplBool(data[i] != remove);
			}
			return Compress(expression, data);
		}
		public static global::System.Int32[] Without(global::System.Int32[] data, global::System.Int32[] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				// An empty remove set keeps everything. A clone is returned so that the caller
				// never receives data itself back.
				return (global::System.Int32[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// Each element of data is tested against every entry of remove. The cost is
				// data.Length times remove.Length comparisons.
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						// A match anywhere in remove clears the flag. The break keeps later
						// non-matching entries from setting it back to true.
						expression[i] = ToAplBool(false);
						break;
					}
					// This runs for each non-matching entry before a match is found. The flag ends
					// true only when no entry matched. It is set inside the loop, which is why the
					// empty case has to be handled above.
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Int32[] Without(global::System.Int32 data, global::System.Int32[] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				// The first matching entry is enough to drop data, so the scan stops there.
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Int32[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Removes all elements in remove from data.
		public static global::System.Int32[] Without(global::System.Int32[] data, global::System.Int32[,] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Int32[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// A two-dimensional remove is enumerated over every cell, so its shape does not
				// matter. It acts as a flat set of values.
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Int32[] Without(global::System.Int32 data, global::System.Int32[,] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Int32[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Returns a copy of data, with each instance of remove removed.
		public static global::System.Int32[] Without(global::System.Int32 data, global::System.Double remove)
		{
			// The integer is widened to double before comparing, so 3 equals 3.0 but never 3.5.
			if (data == remove)
			{
				//Do not add the item.
				return new global::System.Int32[] { };
			}
			//Add the item.
			return new[] { data };
		}
		public static global::System.Int32[] Without(global::System.Int32[] data, global::System.Double remove)
		{
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// Each integer is widened to double for the test. A fractional or NaN remove
				// removes nothing.
				expression[i] = ToAplBool(data[i] != remove);
			}
			return Compress(expression, data);
		}
		public static global::System.Int32[] Without(global::System.Int32[] data, global::System.Double[] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Int32[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					// The integer element is widened to double, so only whole-valued entries of
					// remove can match it.
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Int32[] Without(global::System.Int32 data, global::System.Double[] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Int32[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Removes all elements in remove from data.
		public static global::System.Int32[] Without(global::System.Int32[] data, global::System.Double[,] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Int32[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Int32[] Without(global::System.Int32 data, global::System.Double[,] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Int32[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Returns a copy of data, with each instance of remove removed.
		public static global::System.Double[] Without(global::System.Double data, global::System.Int32 remove)
		{
			// Widening remove to double makes 2.0 match 2, while 2.0000001 does not.
			if (data == remove)
			{
				//Do not add the item.
				return new global::System.Double[] { };
			}
			//Add the item.
			return new[] { data };
		}
		public static global::System.Double[] Without(global::System.Double[] data, global::System.Int32 remove)
		{
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// Exact floating comparison is used, so values that differ only by rounding are
				// kept.
				expression[i] = ToAplBool(data[i] != remove);
			}
			return Compress(expression, data);
		}
		public static global::System.Double[] Without(global::System.Double[] data, global::System.Int32[] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Double[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Double[] Without(global::System.Double data, global::System.Int32[] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Double[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Removes all elements in remove from data.
		public static global::System.Double[] Without(global::System.Double[] data, global::System.Int32[,] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Double[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Double[] Without(global::System.Double data, global::System.Int32[,] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Double[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Returns a copy of data, with each instance of remove removed.
		public static global::System.Double[] Without(global::System.Double data, global::System.Double remove)
		{
			if (data == remove)
			{
				//Do not add the item.
				return new global::System.Double[] { };
			}
			//Add the item.
			return new[] { data };
		}
		public static global::System.Double[] Without(global::System.Double[] data, global::System.Double remove)
		{
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// A NaN remove matches nothing, since NaN is unequal to every value, itself
				// included.
				expression[i] = ToAplBool(data[i] != remove);
			}
			return Compress(expression, data);
		}
		public static global::System.Double[] Without(global::System.Double[] data, global::System.Double[] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Double[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					// The comparison is exact double equality. A NaN in data can never be removed
					// by any entry of remove.
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Double[] Without(global::System.Double data, global::System.Double[] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Double[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Removes all elements in remove from data.
		public static global::System.Double[] Without(global::System.Double[] data, global::System.Double[,] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Double[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Double[] Without(global::System.Double data, global::System.Double[,] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Double[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Returns a copy of data, with each instance of remove removed.
		public static global::System.Char[] Without(global::System.Char data, global::System.Char remove)
		{
			if (data == remove)
			{
				//Do not add the item.
				return new global::System.Char[] { };
			}
			//Add the item.
			return new[] { data };
		}
		public static global::System.Char[] Without(global::System.Char[] data, global::System.Char remove)
		{
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// Chars are compared by code unit, so letters that differ only in case are both
				// kept.
				expression[i] = ToAplBool(data[i] != remove);
			}
			return Compress(expression, data);
		}
		public static global::System.Char[] Without(global::System.Char[] data, global::System.Char[] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Char[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Char[] Without(global::System.Char data, global::System.Char[] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Char[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Removes all elements in remove from data.
		public static global::System.Char[] Without(global::System.Char[] data, global::System.Char[,] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.Char[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.Char[] Without(global::System.Char data, global::System.Char[,] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.Char[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		public static global::System.String[] Without(global::System.String[] data, global::System.String remove)
		{
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				// String inequality compares contents. A null remove drops only null elements.
				expression[i] = ToAplBool(data[i] != remove);
			}
			return Compress(expression, data);
		}
		public static global::System.String[] Without(global::System.String[] data, global::System.String[] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.String[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					// Matching is by string contents, so separate instances holding the same text
					// are removed.
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.String[] Without(global::System.String data, global::System.String[] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					// A null data string is dropped when remove holds a null entry, and kept
					// otherwise.
					if (data == item)
					{
						//Do not add the item.
						return new global::System.String[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Removes all elements in remove from data.
		public static global::System.String[] Without(global::System.String[] data, global::System.String[,] remove)
		{
			//Do not remove anything if no items are to be removed.
			if (remove.Length == 0)
			{
				return (global::System.String[])data.Clone();
			}
			//Insert all items not in remove.
			var expression = new global::System.Int32[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				foreach (var item in remove)
				{
					if (data[i] == item)
					{
						expression[i] = ToAplBool(false);
						break;
					}
					expression[i] = ToAplBool(true);
				}
			}
			return Compress(expression, data);
		}
		//Copy each instance of data not in remove.
		public static global::System.String[] Without(global::System.String data, global::System.String[,] remove)
		{
			{
				//Compare data to each item in remove.
				var subject = remove;
				foreach (var item in subject)
				{
					if (data == item)
					{
						//Do not add the item.
						return new global::System.String[] { };
					}
				}
			}
			//Add the item.
			return new[] { data };
		}
		//Calculates the sum of a times each element of b.
		public static global::System.Int32 SumTimes(global::System.Int32 a, global::System.Int32[] b)
		{
			// An empty b gives 0, the identity of addition, without calling Plus or Times.
			if (b.Length == 0)
			{
				//Sum of nothing is 0.
				return 0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a, b[b.Length - 1]));
			for (var i = b.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a, b[i]));
			}
			return v;
		}
		//Calculates the sum of each element of a times b.
		public static global::System.Int32 SumTimes(global::System.Int32[] a, global::System.Int32 b)
		{
			if (a.Length == 0)
			{
				//Sum of nothing is 0.
				return 0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a[a.Length - 1], b));
			for (var i = a.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a[i], b));
			}
			return v;
		}
		public static global::System.Int32 SumTimes(global::System.Int32[] a, global::System.Int32[] b)
		{
			// The vectors must pair up element by element. Unequal lengths throw before any
			// arithmetic.
			if (a.Length != b.Length)
			{
				throw new global::System.Exception("The length of a and b must match.");
			}
			if (a.Length == 0)
			{
				//Sum of nothing is 0.
				return 0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a[a.Length - 1], b[b.Length - 1]));
			for (var i = a.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a[i], b[i]));
			}
			return v;
		}
		//Calculates the sum of a times each column of b.
		public static global::System.Int32[] SumTimes(global::System.Int32 a, global::System.Int32[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			// There is one result per column of b, each being a times that column's sum.
			var result = new global::System.Int32[bCols];
			for (var col = 0; col < bCols; col++)
			{
				// Each column is seeded with its bottom cell, or 0 when b has no rows, and summed
				// upward. The bottom row is read directly.
				var x = bRows == 0 ? 0 : Plus(0, Times(a, b[bRows - 1, col]));
				for (var row = bRows - 2; row >= 0; row--)
				{
					x = Plus(x, Times(a, b[row, col]));
				}
				result[col] = x;
			}
			return result;
		}
		//Calculates the sum of b times each row in a.
		public static global::System.Int32[] SumTimes(global::System.Int32[,] a, global::System.Int32 b)
		{
			System.Int32 aRows, aCols; 
			GetMatBounds(a, out aRows, out aCols);
			// There is one result per row of a, each being that row's sum times b.
			var result = new global::System.Int32[aRows];
			for (var row = 0; row < aRows; row++)
			{
				// Each row is seeded with its rightmost cell, or 0 when a has no columns, and summed leftward.
				var x = aCols == 0 ? 0 : Plus(0, Times(a[row, aCols - 1], b));
				for (var col = aCols - 2; col >= 0; col--)
				{
					x = Plus(x, Times(a[row, col], b));
				}
				result[row] = x;
			}
			return result;
		}
		public static global::System.Int32[] SumTimes(global::System.Int32[] a, global::System.Int32[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			// a is paired with the rows of b, so a's length must equal the row count.
			if (a.Length != bRows)
			{
				throw new global::System.Exception("The length of a must match the number of rows in b.");
			}
			var result = new global::System.Int32[bCols];
			// When a is empty, b has no rows. Every column then sums to 0, and the result keeps
			// bCols entries.
			if (a.Length == 0)
			{ //Sum of nothing is zero.
				for (var i = 0; i < result.Length; i++)
				{
					result[i] = 0;
				}
				return result;
			}
			for (var col = 0; col < bCols; col++)
			{
				//Accumulate the inner product from the right, starting with 0.
				var x = Plus(0, Times(a[bRows - 1], b[bRows - 1, col]));
				for (var row = bRows - 2; row >= 0; row--)
				{
					x = Plus(x, Times(a[row], b[row, col]));
				}
				result[col] = x;
			}
			return result;
		}
		public static global::System.Int32[] SumTimes(global::System.Int32[,] a, global::System.Int32[] b)
		{
			System.Int32 aRows, aCols; 
			GetMatBounds(a, out aRows, out aCols);
			// b is paired with the columns of a, so its length must equal the column count.
			if (aCols != b.Length)
			{
				throw new global::System.Exception("The number of columns in a must match the length of b.");
			}
			var result = new global::System.Int32[aRows];
			// When b is empty, a has no columns. Each row then sums to 0, and the result keeps
			// aRows entries.
			if (b.Length == 0)
			{ //Sum of nothing is zero.
				for (var i = 0; i < result.Length; i++)
				{
					result[i] = 0;
				}
				return result;
			}
			for (var row = 0; row < aRows; row++)
			{
				//Accumulate the inner product from the right, starting with 0.
				var x = Plus(0, Times(a[row, aCols - 1], b[aCols - 1]));
				for (var col = aCols - 2; col >= 0; col--)
				{
					x = Plus(x, Times(a[row, col], b[col]));
				}
				result[row] = x;
			}
			return result;
		}
		//Calculates the sum product of a and b.
		public static global::System.Int32[,] SumTimes(global::System.Int32[,] a, global::System.Int32[,] b)
		{
			System.Int32 aRows, aCols; GetMatBounds(a, out aRows, out aCols);
			System.Int32 bRows, bCols; GetMatBounds(b, out bRows, out bCols);
			// This is the usual matrix-product shape rule. An m-by-k matrix times a k-by-n matrix
			// gives an m-by-n result.
			if (aCols != bRows)
			{
				throw new global::System.Exception("The number of columns in a must match the number of rows in b.");
			}
			var rows = aRows;
			var cols = bCols;
			//Inner product over all items.
			var result = new global::System.Int32[rows, cols];
			// With an inner length of 0, every cell of the m-by-n result is 0, even when m and n
			// are not zero.
			if (aCols == 0)
			{ //Sum of nothing is zero.
				for (var row = 0; row < rows; row++)
				{
					for (var col = 0; col < cols; col++)
					{
						result[row, col] = 0;
					}
				}
				return result;
			}
			for (var row = 0; row < rows; row++)
			{
				for (var col = 0; col < cols; col++)
				{
					//Accumulate the inner product from the right, starting with 0.
					var x = Plus(0, Times(a[row, aCols - 1], b[aCols - 1, col]));
					for (var i = aCols - 2; i >= 0; i--)
					{
						x = Plus(x, Times(a[row, i], b[i, col]));
					}
					result[row, col] = x;
				}
			}
			return result;
		}
		//Calculates the sum of a times each element of b.
		public static global::System.Double SumTimes(global::System.Int32 a, global::System.Double[] b)
		{
			if (b.Length == 0)
			{
				//Sum of nothing is 0.
				return 0.0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a, b[b.Length - 1]));
			for (var i = b.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a, b[i]));
			}
			return v;
		}
		//Calculates the sum of each element of a times b.
		public static global::System.Double SumTimes(global::System.Int32[] a, global::System.Double b)
		{
			if (a.Length == 0)
			{
				//Sum of nothing is 0.
				return 0.0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a[a.Length - 1], b));
			for (var i = a.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a[i], b));
			}
			return v;
		}
		public static global::System.Double SumTimes(global::System.Int32[] a, global::System.Double[] b)
		{
			if (a.Length != b.Length)
			{
				throw new global::System.Exception("The length of a and b must match.");
			}
			if (a.Length == 0)
			{
				//Sum of nothing is 0.
				return 0.0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a[a.Length - 1], b[b.Length - 1]));
			for (var i = a.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a[i], b[i]));
			}
			return v;
		}
		//Calculates the sum of a times each column of b.
		public static global::System.Double[] SumTimes(global::System.Int32 a, global::System.Double[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Double[bCols];
			for (var col = 0; col < bCols; col++)
			{
				// Each column of b is scaled by a and summed from the bottom row up.
				var x = bRows == 0 ? 0 : Plus(0, Times(a, b[bRows - 1, col]));
				for (var row = bRows - 2; row >= 0; row--)
				{
					x = Plus(x, Times(a, b[row, col]));
				}
				result[col] = x;
			}
			return result;
		}
		//Calculates the sum of b times each row in a.
		public static global::System.Double[] SumTimes(global::System.Int32[,] a, global::System.Double b)
		{
			System.Int32 aRows, aCols; 
			GetMatBounds(a, out aRows, out aCols);
			var result = new global::System.Double[aRows];
			for (var row = 0; row < aRows; row++)
			{
				var x = aCols == 0 ? 0 : Plus(0, Times(a[row, aCols - 1], b));
				for (var col = aCols - 2; col >= 0; col--)
				{
					x = Plus(x, Times(a[row, col], b));
				}
				result[row] = x;
			}
			return result;
		}
		public static global::System.Double[] SumTimes(global::System.Int32[] a, global::System.Double[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			if (a.Length != bRows)
			{
				throw new global::System.Exception("The length of a must match the number of rows in b.");
			}
			var result = new global::System.Double[bCols];
			if (a.Length == 0)
			{ //Sum of nothing is zero.
				for (var i = 0; i < result.Length; i++)
				{
					result[i] = 0.0;
				}
				return result;
			}
			for (var col = 0; col < bCols; col++)
			{
				//Accumulate the inner product from the right, starting with 0.
				var x = Plus(0, Times(a[bRows - 1], b[bRows - 1, col]));
				for (var row = bRows - 2; row >= 0; row--)
				{
					x = Plus(x, Times(a[row], b[row, col]));
				}
				result[col] = x;
			}
			return result;
		}
		public static global::System.Double[] SumTimes(global::System.Int32[,] a, global::System.Double[] b)
		{
			System.Int32 aRows, aCols; 
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length)
			{
				throw new global::System.Exception("The number of columns in a must match the length of b.");
			}
			var result = new global::System.Double[aRows];
			if (b.Length == 0)
			{ //Sum of nothing is zero.
				for (var i = 0; i < result.Length; i++)
				{
					result[i] = 0.0;
				}
				return result;
			}
			for (var row = 0; row < aRows; row++)
			{
				//Accumulate the inner product from the right, starting with 0.
				var x = Plus(0, Times(a[row, aCols - 1], b[aCols - 1]));
				for (var col = aCols - 2; col >= 0; col--)
				{
					x = Plus(x, Times(a[row, col], b[col]));
				}
				result[row] = x;
			}
			return result;
		}
		//Calculates the sum product of a and b.
		public static global::System.Double[,] SumTimes(global::System.Int32[,] a, global::System.Double[,] b)
		{
			System.Int32 aRows, aCols; GetMatBounds(a, out aRows, out aCols);
			System.Int32 bRows, bCols; GetMatBounds(b, out bRows, out bCols);
			if (aCols != bRows)
			{
				throw new global::System.Exception("The number of columns in a must match the number of rows in b.");
			}
			var rows = aRows;
			var cols = bCols;
			//Inner product over all items.
			var result = new global::System.Double[rows, cols];
			if (aCols == 0)
			{ //Sum of nothing is zero.
				for (var row = 0; row < rows; row++)
				{
					for (var col = 0; col < cols; col++)
					{
						result[row, col] = 0.0;
					}
				}
				return result;
			}
			for (var row = 0; row < rows; row++)
			{
				for (var col = 0; col < cols; col++)
				{
					//Accumulate the inner product from the right, starting with 0.
					var x = Plus(0, Times(a[row, aCols - 1], b[aCols - 1, col]));
					for (var i = aCols - 2; i >= 0; i--)
					{
						x = Plus(x, Times(a[row, i], b[i, col]));
					}
					result[row, col] = x;
				}
			}
			return result;
		}
		//Calculates the sum of a times each element of b.
		public static global::System.Double SumTimes(global::System.Double a, global::System.Int32[] b)
		{
			if (b.Length == 0)
			{
				//Sum of nothing is 0.
				return 0.0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a, b[b.Length - 1]));
			for (var i = b.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a, b[i]));
			}
			return v;
		}
		//Calculates the sum of each element of a times b.
		public static global::System.Double SumTimes(global::System.Double[] a, global::System.Int32 b)
		{
			if (a.Length == 0)
			{
				//Sum of nothing is 0.
				return 0.0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a[a.Length - 1], b));
			for (var i = a.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a[i], b));
			}
			return v;
		}
		public static global::System.Double SumTimes(global::System.Double[] a, global::System.Int32[] b)
		{
			if (a.Length != b.Length)
			{
				throw new global::System.Exception("The length of a and b must match.");
			}
			if (a.Length == 0)
			{
				//Sum of nothing is 0.
				return 0.0;
			}
			//Accumulate from the right, starting with 0.
			var v = Plus(0, Times(a[a.Length - 1], b[b.Length - 1]));
			for (var i = a.Length - 2; i >= 0; i--)
			{
				v = Plus(v, Times(a[i], b[i]));
			}
			return v;
		}
		//Calculates the sum of a times each column of b.
		public static global::System.Double[] SumTimes(global::System.Double a, global::System.Int32[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			var result = new global::System.Double[bCols];
			for (var col = 0; col < bCols; col++)
			{
				var x = bRows == 0 ? 0 : Plus(0, Times(a, b[bRows - 1, col]));
				for (var row = bRows - 2; row >= 0; row--)
				{
					x = Plus(x, Times(a, b[row, col]));
				}
				result[col] = x;
			}
			return result;
		}
		//Calculates the sum of b times each row in a.
		public static global::System.Double[] SumTimes(global::System.Double[,] a, global::System.Int32 b)
		{
			System.Int32 aRows, aCols; 
			GetMatBounds(a, out aRows, out aCols);
			var result = new global::System.Double[aRows];
			for (var row = 0; row < aRows; row++)
			{
				var x = aCols == 0 ? 0 : Plus(0, Times(a[row, aCols - 1], b));
				for (var col = aCols - 2; col >= 0; col--)
				{
					x = Plus(x, Times(a[row, col], b));
				}
				result[row] = x;
			}
			return result;
		}
		public static global::System.Double[] SumTimes(global::System.Double[] a, global::System.Int32[,] b)
		{
			System.Int32 bRows, bCols; 
			GetMatBounds(b, out bRows, out bCols);
			if (a.Length != bRows)
			{
				throw new global::System.Exception("The length of a must match the number of rows in b.");
			}
			var result = new global::System.Double[bCols];
			if (a.Length == 0)
			{ //Sum of nothing is zero.
				for (var i = 0; i < result.Length; i++)
				{
					result[i] = 0.0;
				}
				return result;
			}
			for (var col = 0; col < bCols; col++)
			{
				//Accumulate the inner product from the right, starting with 0.
				var x = Plus(0, Times(a[bRows - 1], b[bRows - 1, col]));
				for (var row = bRows - 2; row >= 0; row--)
				{
					x = Plus(x, Times(a[row], b[row, col]));
				}
				result[col] = x;
			}
			return result;
		}
		public static global::System.Double[] SumTimes(global::System.Double[,] a, global::System.Int32[] b)
		{
			System.Int32 aRows, aCols; 
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length)
			{
				throw new global::System.Exception("The number of columns in a must match the length of b.");
			}
			var result = new global::System.Double[aRows];
			if (b.Length == 0)
			{ //Sum of nothing is zero.
				for (var i = 0; i < result.Length; i++)
				{
					result[i] = 0.0;
				}
				return result;
			}
			for (var row = 0; row < aRows; row++)
			{
				//Accumulate the inner product from the right, starting with 0.
				var x = Plus(0, Times(a[row, aCols - 1], b[aCols - 1]));
				for (var col = aCols - 2; col >= 0; col--)
				{
					x = Plus(x, Times(a[row, col], b[col]));
				}
				result[row] = x;
			}
			return result;
		}
		//Calculates the sum product of a and b.
		public static global::System.Double[,] SumTimes(global::System.Double[,] a, global::System.Int32[,] b)
		{
			System.Int32 aRows, aCols; GetMatBounds(a, out aRows, out aCols);
			System.Int32 bRows, bCols; GetMatBounds(b, out bRows, out bCols);
			if (aCols != bRows)
			{
				throw new global::System.Exception("The number of columns in a must match the number of rows in b.");
			}
			var rows = aRows;
			var cols = bCols;
			//Inner product over all items.
			var result = new global::System.Double[rows, cols];
			if (aCols == 0)
			{ //Sum of nothing is zero.
				for (var row = 0; row < rows; row++)
				{
					for (var col = 0; col < cols; col++)
					{
						result[row, col] = 0.0;
					}
				}
				return result;
			}
			for (var row = 0; row < rows; row++)
			{
				for (var col = 0; col < cols; col++)
				{
					//Accumulate the inner product from the right, starting with 0.
					var x = Plus(0, Times(a[row, aCols - 1], b[aCols - 1, col]));
					for (var i = aCols - 2; i >= 0; i--)
					{
						x = Plus(x, Times(a[row, i], b[i, col]));
					}
					result[row, col] = x;
				}
			}
			return result;
		}
	} // class end
} // namespace end
