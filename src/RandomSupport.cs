using System;

namespace Garvirel
{
   /// <summary>
   /// Provides methods for rolling or dealing random numbers
   /// </summary>
   class RandomSupport
   {
      /// <summary>
      /// One shared instance keeps successive calls from repeating a time-seeded sequence.
      /// </summary>
      private Random random = new Random();

      /// <summary>
      /// Roll one random number in the range 1 and 'range'
      /// </summary>
      /// <param name="range"></param>
      /// <returns></returns>
      public int Roll(int range)
      {
         // The upper bound is exclusive, so adding 1 makes 'range' itself a possible result.
         return random.Next(1, range + 1);
      }

      /// <summary>
      /// Deal 'count' cards from a deck of 'max' cards
      /// valid for 'count' >= 0 and 'count' &lt;= 'max'
      /// </summary>
      /// <param name="count"></param>
      /// <param name="max"></param>
      /// <returns></returns>
      public int[] Deal(int count, int max)
      {
         if (count > max)
         {
            throw new ArgumentException("count must be less than max");
         }
         if (count < 0)
         {
            throw new ArgumentException("count must be >= 0");
         }
         if (count == 0)
         {
            return new int[0];
         }

         int[] deck = new int[max];

         for (int i = 0; i < max; i++)
         {
            deck[i] = i + 1;
         }

         int[] newSet = new int[count];
         int maxIndex = deck.Length - 1;
         for (int i = 0; i < newSet.Length; i++)
         {
            // The upper bound is exclusive, so this picks only among undrawn positions
            // 0..maxIndex.
            int randomNumber = random.Next(maxIndex + 1);
            newSet[i] = deck[randomNumber];
            // The drawn card's slot takes the last undrawn card and the range then shrinks, so
            // each card can be dealt only once. For example, with deck 1..5, drawing index 1 deals
            // 2, puts 5 there and leaves indices 0..3 undrawn.
            deck[randomNumber] = deck[maxIndex];
            maxIndex--;
         }
         return newSet;
      }

      /// <summary>
      /// Roll multiple random numbers in the range 1 and 'range[n]' where 'n' is the range of 'range'
      /// ie. for every element of 'range' a random number is generated
      /// </summary>
      /// <param name="range"></param>
      /// <returns></returns>
      public int[] Roll(int[] range)
      {
         int[] results = new int[range.Length];

         for(int i = 0; i < range.Length; i++)
         {
            results[i] = this.Roll(range[i]);
         }

         return results;
      }
   }
}
