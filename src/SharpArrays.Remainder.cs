using System;
namespace Garvirel {
	    /* 
         Implementation of APL primitives in C# for simple data types.

         The functions that take an axis specification align the vector argument either with
         the rows (axis 1) or with the columns (axis 2) of the matrix argument. An argument of
         a single element is applied to every element of the other argument.
    */
    internal sealed partial class SharpArrays{
        // bool int
        public static int[] Remainder(bool[] a, int[] b){
			
			// Lengths may differ only when one side has a single element. That element is then
			// applied to every element of the other side, so the result takes the longer length.
			if (a.Length != b.Length){
				// The single-element check on a comes first. When both sides have length 1, the
				// lengths are equal and this branch is never reached.
				if (a.Length==1) return Remainder(a[0],b);
				if (b.Length==1) return Remainder(a,b[0]);
				// This is reached for any other length mismatch, including an empty vector paired
				// with a vector of length 2 or more.
				throw new System.Exception("a.length != b.Length");
			}	
			
			// An empty a with an empty b gives an empty result without calling the scalar
			// overload.
			int[] vector= new int[a.Length];
           
            for (int i = 0; i < vector.Length; i++) {
                // Elements are paired by index. The scalar overload divides b by a, so a[i] is the
                // divisor for b[i].
                vector[i] = Remainder(a[i], b[i]);
            }
			
            return vector;
        }  
        public static int[,] Remainder(bool[,] a, int[] b, int axis){
			// Axis 1 pairs b[i] with every element of row i of a. Axis 2 pairs b[j] with every
			// element of column j. For example, with a 2x3 matrix, axis 1 needs 2 elements in b
			// and axis 2 needs 3.
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis must be 1 or 2");
			}
			
		} 
	   // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        private static int[,] RemainderFirstAxis(bool[,] a, int[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// A single-element b broadcasts over the whole matrix whatever its shape, so a
			// length-1 b is accepted for any row count.
			if (aRows!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not equal the number of rows in a.");
			}
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
						// The row index picks the vector element. Every column of row i shares
						// b[i].
						matrix[i, j] = Remainder(a[i, j], b[i]);
                }
            }
			return matrix;
        }
        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain	
		private static int[,] RemainderSecondAxis(bool[,] a, int[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// A single-element b is accepted for any column count. Any other length must equal the
			// column count exactly.
			if (aColumns!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not match the number of columns in a.");
			}
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                        // The column index picks the vector element, so column j uses b[j] in
                        // every row.
                        matrix[i, j] = Remainder(a[i, j], b[j]);
                }
            }
            return matrix;
        }	
        // bool int
        public static int[,] Remainder(bool[] a, int[,] b, int axis){
			// Same axis rule as the matrix-left form, but here the vector is the left argument and
			// so supplies the divisors.
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis is not 1 or 2");
			}        
        }
		
	    // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        public static int[,] RemainderFirstAxis(bool[] a, int[,] b) {
			
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// A length-1 a falls back to the scalar-by-matrix overload. This happens even when b
			// has exactly one row.
			if (bRows!=a.Length) {
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of rows in b.");
			}
			
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
						// a[i] is the divisor for the whole of row i of b.
						matrix[i, j] = Remainder(a[i], b[i, j]);
                }
            }
            return matrix;
        }

        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain
        public static int[,] RemainderSecondAxis(bool[] a, int[,] b) {
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// The vector must match the column count of b unless it holds a single element.
			if (bColumns!=a.Length){
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of columns in b.");
			}
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    // a[j] is the divisor for every element in column j.
                    matrix[i, j] = Remainder(a[j], b[i, j]);
                }
            }
			return matrix;
        }
		/// <summary>
		/// The result has the shape of b. An empty matrix (0 rows or 0 columns) gives an empty
		/// result with the same bounds.
		/// </summary>
		public static int[,] Remainder(bool a, int[,] b){
				// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a, b[i, j]);
                }
            }
			return matrix;
		}
       // bool int
       public static int[,] Remainder(bool[,] a, int b) {
			// Driving array
			int aRows;
			int aColumns;
			// The result takes the bounds reported by GetMatBounds for a. The loops rely on those
			// bounds to index both a and the result.
			GetMatBounds(a, out aRows, out aColumns);
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b);
                }
            }
            return matrix;
	   }
        // bool int
        public static int[,] Remainder(bool[,] a, int[,] b) {
       
            // Driving array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
            // Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// Shapes must match exactly unless one side is 1x1. A 1x1 side is treated as a scalar
			// and applied to every element of the other side.
			if (aRows!=bRows||aColumns!=bColumns) {
				// The 1x1 test on a comes first. If both sides are 1x1 the shapes match, so this
				// line is only reached with unequal shapes.
				if (aRows==1&&aColumns==1) return Remainder(a[0,0],b);
				if (bRows==1&&bColumns==1) return Remainder(a,b[0,0]);
				throw new System.Exception("a and b are not the same shape.");
			}
            // return array
            int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    // This is element-wise over identical shapes, with a[i, j] as the divisor of
                    // b[i, j].
                    matrix[i, j] = Remainder(a[i, j], b[i, j]);
                }
            }
            return matrix;
	   }
        // bool double
        public static double Remainder(bool a, double b) {
			// The divisor is the bool after ToAplBool. With double %, a zero divisor gives NaN
			// rather than an exception, and the sign of the result follows b. For example, -7.5 %
			// 2 is -1.5.
			return b % ToAplBool(a);
        }
        public static double[] Remainder(bool a, double[] b) {
			// The result length follows b. An empty b gives an empty array.
			double[] vector=new double[b.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a,b[i]);
         	}
           return vector;   
        }
		public static double[] Remainder(bool[] a, double b){
			// The result length follows a, and the single b is divided by each converted element
			// of a.
			double[] vector=new double[a.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a[i],b);
         	}
           return vector;  
		}
        public static double[] Remainder(bool[] a, double[] b){
			// Same broadcast rule as the integer vector form. Only a length-1 side may be
			// stretched.
			if (a.Length != b.Length){
				if (a.Length==1) return Remainder(a[0],b);
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("a.length != b.Length");
			}	
			
			double[] vector= new double[a.Length];
           
            for (int i = 0; i < vector.Length; i++) {
                vector[i] = Remainder(a[i], b[i]);
            }
			
            return vector;
        }  
        public static double[,] Remainder(bool[,] a, double[] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis must be 1 or 2");
			}
			
		} 
	   // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        private static double[,] RemainderFirstAxis(bool[,] a, double[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// Row alignment: b needs one entry per row of a unless it holds a single element.
			if (aRows!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not equal the number of rows in a.");
			}
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
						matrix[i, j] = Remainder(a[i, j], b[i]);
                }
            }
			return matrix;
        }
        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain	
		private static double[,] RemainderSecondAxis(bool[,] a, double[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// Column alignment: b needs one entry per column of a unless it holds a single
			// element.
			if (aColumns!=b.Length){
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not match the number of columns in a.");
			}
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                        matrix[i, j] = Remainder(a[i, j], b[j]);
                }
            }
            return matrix;
        }	
        // bool double
        public static double[,] Remainder(bool[] a, double[,] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis is not 1 or 2");
			}        
        }
		
	    // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        public static double[,] RemainderFirstAxis(bool[] a, double[,] b) {
			
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a supplies one divisor per row of b. Any length other than the row count or 1
			// throws.
			if (bRows!=a.Length) {
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of rows in b.");
			}
			
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
						matrix[i, j] = Remainder(a[i], b[i, j]);
                }
            }
            return matrix;
        }

        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain
        public static double[,] RemainderSecondAxis(bool[] a, double[,] b) {
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a supplies one divisor per column of b. Any length other than the column count or 1
			// throws.
			if (bColumns!=a.Length){
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of columns in b.");
			}
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a[j], b[i, j]);
                }
            }
			return matrix;
        }
		// bool double
		public static double[,] Remainder(bool a, double[,] b){
				// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a, b[i, j]);
                }
            }
			return matrix;
		}
       // bool double
       public static double[,] Remainder(bool[,] a, double b) {
			// Driving array
			int aRows;
			int aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b);
                }
            }
            return matrix;
	   }
        // bool double
        public static double[,] Remainder(bool[,] a, double[,] b) {
       
            // Driving array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
            // Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// A 1x1 matrix on either side acts as a scalar. Any other shape difference throws.
			if (aRows!=bRows||aColumns!=bColumns) {
				if (aRows==1&&aColumns==1) return Remainder(a[0,0],b);
				if (bRows==1&&bColumns==1) return Remainder(a,b[0,0]);
				throw new System.Exception("a and b are not the same shape.");
			}
            // return array
            double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b[i, j]);
                }
            }
            return matrix;
	   }
        // int bool
        public static int Remainder(int a, bool b) {
			// ToAplBool(b) is the dividend and the int a is the divisor. Integer % by zero throws
			// DivideByZeroException, so a must not be 0.
			return ToAplBool(b) % a;
        }
        public static int[] Remainder(int a, bool[] b) {
			int[] vector=new int[b.Length];
            for (int i = 0; i<vector.Length; i++){
           		 // Each bool in b is converted and divided by the same a.
           		 vector[i]=Remainder(a,b[i]);
         	}
           return vector;   
        }
		public static int[] Remainder(int[] a, bool b){
			int[] vector=new int[a.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a[i],b);
         	}
           return vector;  
		}
        public static int[] Remainder(int[] a, bool[] b){
			// If either vector has length 1 it is broadcast. Otherwise a zero anywhere in a throws
			// when its element is reached.
			if (a.Length != b.Length){
				if (a.Length==1) return Remainder(a[0],b);
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("a.length != b.Length");
			}	
			
			int[] vector= new int[a.Length];
           
            for (int i = 0; i < vector.Length; i++) {
                vector[i] = Remainder(a[i], b[i]);
            }
			
            return vector;
        }
        public static int[,] Remainder(int[,] a, bool[] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis must be 1 or 2");
			}
			
		} 
	   // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        private static int[,] RemainderFirstAxis(int[,] a, bool[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// b supplies the dividend for each row. Its length must equal the row count of a, or
			// be 1.
			if (aRows!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not equal the number of rows in a.");
			}
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
						matrix[i, j] = Remainder(a[i, j], b[i]);
                }
            }
			return matrix;
        }
        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain	
		private static int[,] RemainderSecondAxis(int[,] a, bool[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// b supplies the dividend for each column. Its length must equal the column count of
			// a, or be 1.
			if (aColumns!=b.Length){
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not match the number of columns in a.");
			}
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                        matrix[i, j] = Remainder(a[i, j], b[j]);
                }
            }
            return matrix;
        }	
        // int bool
        public static int[,] Remainder(int[] a, bool[,] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis is not 1 or 2");
			}        
        }
		
	    // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        public static int[,] RemainderFirstAxis(int[] a, bool[,] b) {
			
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a gives one divisor per row of b. A zero in a throws for integer arithmetic.
			if (bRows!=a.Length) {
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of rows in b.");
			}
			
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
						matrix[i, j] = Remainder(a[i], b[i, j]);
                }
            }
            return matrix;
        }

        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain
        public static int[,] RemainderSecondAxis(int[] a, bool[,] b) {
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a gives one divisor per column of b.
			if (bColumns!=a.Length){
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of columns in b.");
			}
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a[j], b[i, j]);
                }
            }
			return matrix;
        }
		// int bool
		public static int[,] Remainder(int a, bool[,] b){
				// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a, b[i, j]);
                }
            }
			return matrix;
		}
       // int bool
       public static int[,] Remainder(int[,] a, bool b) {
			// Driving array
			int aRows;
			int aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b);
                }
            }
            return matrix;
	   }
        // int bool
        public static int[,] Remainder(int[,] a, bool[,] b) {
       
            // Driving array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
            // Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// 1x1 broadcast applies to either side. Otherwise a zero in a throws
			// DivideByZeroException partway through the loop, and the partly filled result is
			// discarded.
			if (aRows!=bRows||aColumns!=bColumns) {
				if (aRows==1&&aColumns==1) return Remainder(a[0,0],b);
				if (bRows==1&&bColumns==1) return Remainder(a,b[0,0]);
				throw new System.Exception("a and b are not the same shape.");
			}
            // return array
            int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b[i, j]);
                }
            }
            return matrix;
	   }
        // double bool
        public static double Remainder(double a, bool b) {
			// The double a is the divisor. A zero a gives NaN instead of throwing.
			return ToAplBool(b) % a;
        }
        public static double[] Remainder(double a, bool[] b) {
			double[] vector=new double[b.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a,b[i]);
         	}
           return vector;   
        }
		public static double[] Remainder(double[] a, bool b){
			double[] vector=new double[a.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a[i],b);
         	}
           return vector;  
		}
        public static double[] Remainder(double[] a, bool[] b){
			// A length-1 vector on either side is broadcast. Two vectors of different lengths,
			// both longer than 1, throw.
			if (a.Length != b.Length){
				if (a.Length==1) return Remainder(a[0],b);
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("a.length != b.Length");
			}	
			
			double[] vector= new double[a.Length];
           
            for (int i = 0; i < vector.Length; i++) {
                vector[i] = Remainder(a[i], b[i]);
            }
			
            return vector;
        }
        public static double[,] Remainder(double[,] a, bool[] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis must be 1 or 2");
			}
			
		} 
	   // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        private static double[,] RemainderFirstAxis(double[,] a, bool[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// b must have one entry per row of a, or a single entry.
			if (aRows!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not equal the number of rows in a.");
			}
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
						matrix[i, j] = Remainder(a[i, j], b[i]);
                }
            }
			return matrix;
        }
        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain	
		private static double[,] RemainderSecondAxis(double[,] a, bool[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// b must have one entry per column of a, or a single entry.
			if (aColumns!=b.Length){
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not match the number of columns in a.");
			}
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                        matrix[i, j] = Remainder(a[i, j], b[j]);
                }
            }
            return matrix;
        }	
        // double bool
        public static double[,] Remainder(double[] a, bool[,] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis is not 1 or 2");
			}        
        }
		
	    // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        public static double[,] RemainderFirstAxis(double[] a, bool[,] b) {
			
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			if (bRows!=a.Length) {
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of rows in b.");
			}
			
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
						matrix[i, j] = Remainder(a[i], b[i, j]);
                }
            }
            return matrix;
        }

        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain
        public static double[,] RemainderSecondAxis(double[] a, bool[,] b) {
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			if (bColumns!=a.Length){
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of columns in b.");
			}
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a[j], b[i, j]);
                }
            }
			return matrix;
        }
		// double bool
		public static double[,] Remainder(double a, bool[,] b){
				// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a, b[i, j]);
                }
            }
			return matrix;
		}
       // double bool
       public static double[,] Remainder(double[,] a, bool b) {
			// Driving array
			int aRows;
			int aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b);
                }
            }
            return matrix;
	   }
        // double bool
        public static double[,] Remainder(double[,] a, bool[,] b) {
       
            // Driving array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
            // Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			if (aRows!=bRows||aColumns!=bColumns) {
				if (aRows==1&&aColumns==1) return Remainder(a[0,0],b);
				if (bRows==1&&bColumns==1) return Remainder(a,b[0,0]);
				throw new System.Exception("a and b are not the same shape.");
			}
            // return array
            double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b[i, j]);
                }
            }
            return matrix;
	   }
        // int int
        public static int Remainder(int a, int b) {
			// This is APL residue order: the left argument a is the divisor and b is the dividend.
			// For example, Remainder(3, 7) is 1. C# % takes its sign from b, so Remainder(3, -7)
			// is -1. A zero a throws DivideByZeroException, and Remainder(-1, int.MinValue) throws
			// OverflowException.
			return b % a;
        }
        public static int[] Remainder(int a, int[] b) {
			int[] vector=new int[b.Length];
            for (int i = 0; i<vector.Length; i++){
           		 // The same divisor a is applied to each element of b.
           		 vector[i]=Remainder(a,b[i]);
         	}
           return vector;   
        }
		public static int[] Remainder(int[] a, int b){
			int[] vector=new int[a.Length];
            for (int i = 0; i<vector.Length; i++){
           		 // Each element of a divides the single b.
           		 vector[i]=Remainder(a[i],b);
         	}
           return vector;  
		}
        public static int[] Remainder(int[] a, int[] b){
			// A single-element side is broadcast. Any other mismatch throws before any division
			// happens.
			if (a.Length != b.Length){
				if (a.Length==1) return Remainder(a[0],b);
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("a.length != b.Length");
			}	
			
			int[] vector= new int[a.Length];
           
            for (int i = 0; i < vector.Length; i++) {
                // An exception from one pair, such as a zero divisor, stops the whole call.
                vector[i] = Remainder(a[i], b[i]);
            }
			
            return vector;
        }     
        public static int[,] Remainder(int[,] a, int[] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis must be 1 or 2");
			}
			
		} 
	   // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        private static int[,] RemainderFirstAxis(int[,] a, int[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// Row alignment requires b.Length to equal the row count, or to be 1.
			if (aRows!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not equal the number of rows in a.");
			}
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
						// b[i] is the dividend for every a[i, j] in row i.
						matrix[i, j] = Remainder(a[i, j], b[i]);
                }
            }
			return matrix;
        }
        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain	
		private static int[,] RemainderSecondAxis(int[,] a, int[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// Column alignment requires b.Length to equal the column count, or to be 1.
			if (aColumns!=b.Length){
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not match the number of columns in a.");
			}
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                        matrix[i, j] = Remainder(a[i, j], b[j]);
                }
            }
            return matrix;
        }	
        // int int
        public static int[,] Remainder(int[] a, int[,] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis is not 1 or 2");
			}        
        }
		
	    // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        public static int[,] RemainderFirstAxis(int[] a, int[,] b) {
			
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a must match the row count of b, or hold a single divisor.
			if (bRows!=a.Length) {
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of rows in b.");
			}
			
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
						matrix[i, j] = Remainder(a[i], b[i, j]);
                }
            }
            return matrix;
        }

        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain
        public static int[,] RemainderSecondAxis(int[] a, int[,] b) {
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a must match the column count of b, or hold a single divisor.
			if (bColumns!=a.Length){
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of columns in b.");
			}
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a[j], b[i, j]);
                }
            }
			return matrix;
        } 
		/// <summary>
		/// The result has the shape of b, and a zero a throws before any element is written.
		/// </summary>
		public static int[,] Remainder(int a, int[,] b){
				// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// return array
			int[,] matrix = new int[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a, b[i, j]);
                }
            }
			return matrix;
		}
       // int int
       public static int[,] Remainder(int[,] a, int b) {
			// Driving array
			int aRows;
			int aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			// return array
			int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b);
                }
            }
            return matrix;
	   }
        //  int int
        public static int[,] Remainder(int[,] a, int[,] b) {
       
            // Driving array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
            // Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// Both matrices must share bounds unless one of them is 1x1.
			if (aRows!=bRows||aColumns!=bColumns) {
				if (aRows==1&&aColumns==1) return Remainder(a[0,0],b);
				if (bRows==1&&bColumns==1) return Remainder(a,b[0,0]);
				throw new System.Exception("a and b are not the same shape.");
			}
            // return array
            int[,] matrix = new int[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b[i, j]);
                }
            }
            return matrix;
	   }
        //int double
        public static double Remainder(int a, double b) {
			// The int divisor is widened to double, so a zero a gives NaN instead of throwing. For
			// example, Remainder(2, 5.5) is 1.5.
			return b % a;
        }
        public static double[] Remainder(int a, double[] b) {
			double[] vector=new double[b.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a,b[i]);
         	}
           return vector;   
        }
		public static double[] Remainder(int[] a, double b){
			double[] vector=new double[a.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a[i],b);
         	}
           return vector;  
		}
        public static double[] Remainder(int[] a, double[] b){
			// A length-1 vector on either side is broadcast. Otherwise the lengths must match.
			if (a.Length != b.Length){
				if (a.Length==1) return Remainder(a[0],b);
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("a.length != b.Length");
			}	
			
			double[] vector= new double[a.Length];
           
            for (int i = 0; i < vector.Length; i++) {
                vector[i] = Remainder(a[i], b[i]);
            }
			
            return vector;
        }
        public static double[,] Remainder(int[,] a, double[] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis must be 1 or 2");
			}
			
		} 
	   // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        private static double[,] RemainderFirstAxis(int[,] a, double[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// b must have one entry per row of a, or a single entry.
			if (aRows!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not equal the number of rows in a.");
			}
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
						matrix[i, j] = Remainder(a[i, j], b[i]);
                }
            }
			return matrix;
        }
        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain	
		private static double[,] RemainderSecondAxis(int[,] a, double[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// b must have one entry per column of a, or a single entry.
			if (aColumns!=b.Length){
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not match the number of columns in a.");
			}
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                        matrix[i, j] = Remainder(a[i, j], b[j]);
                }
            }
            return matrix;
        }	
        // int double
        public static double[,] Remainder(int[] a, double[,] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis is not 1 or 2");
			}        
        }
		
	    // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        public static double[,] RemainderFirstAxis(int[] a, double[,] b) {
			
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a must give one divisor per row of b, or a single divisor.
			if (bRows!=a.Length) {
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of rows in b.");
			}
			
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
						matrix[i, j] = Remainder(a[i], b[i, j]);
                }
            }
            return matrix;
        }

        // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the column order of the domain
        public static double[,] RemainderSecondAxis(int[] a, double[,] b) {
			// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// a must give one divisor per column of b, or a single divisor.
			if (bColumns!=a.Length){
				if (a.Length==1) return Remainder(a[0],b);
				throw new System.Exception("a.Length does not match the number of columns in b.");
			}
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a[j], b[i, j]);
                }
            }
			return matrix;
        }
		// int double
		public static double[,] Remainder(int a, double[,] b){
				// Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// return array
			double[,] matrix = new double[bRows, bColumns];
            for (int i = 0; i < bRows; i++) {
                for (int j = 0; j < bColumns; j++) {
                    matrix[i, j] = Remainder(a, b[i, j]);
                }
            }
			return matrix;
		}
       // int double
       public static double[,] Remainder(int[,] a, double b) {
			// Driving array
			int aRows;
			int aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b);
                }
            }
            return matrix;
	   }
        //  int double
        public static double[,] Remainder(int[,] a, double[,] b) {
       
            // Driving array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
            // Dependent Array
            int bRows;
            int bColumns;
            GetMatBounds(b, out bRows, out bColumns);
			// A 1x1 side is used as a scalar. Any other shape difference throws.
			if (aRows!=bRows||aColumns!=bColumns) {
				if (aRows==1&&aColumns==1) return Remainder(a[0,0],b);
				if (bRows==1&&bColumns==1) return Remainder(a,b[0,0]);
				throw new System.Exception("a and b are not the same shape.");
			}
            // return array
            double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
                    matrix[i, j] = Remainder(a[i, j], b[i, j]);
                }
            }
            return matrix;
	   }
       // double int
        public static double Remainder(double a, int b) {
			// The int dividend is widened to double, and the double a is the divisor. For example,
			// Remainder(2.5, 7) is 2. A zero a gives NaN.
			return b % a;
        }
        public static double[] Remainder(double a, int[] b) {
			double[] vector=new double[b.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a,b[i]);
         	}
           return vector;   
        }
		public static double[] Remainder(double[] a, int b){
			double[] vector=new double[a.Length];
            for (int i = 0; i<vector.Length; i++){
           		 vector[i]=Remainder(a[i],b);
         	}
           return vector;  
		}
        public static double[] Remainder(double[] a, int[] b){
			// A length-1 vector on either side is broadcast. Otherwise the lengths must match.
			if (a.Length != b.Length){
				if (a.Length==1) return Remainder(a[0],b);
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("a.length != b.Length");
			}	
			
			double[] vector= new double[a.Length];
           
            for (int i = 0; i < vector.Length; i++) {
                vector[i] = Remainder(a[i], b[i]);
            }
			
            return vector;
        }
        public static double[,] Remainder(double[,] a, int[] b, int axis){
			switch(axis){
				case (1): {return RemainderFirstAxis(a,b);}
				case (2): {return RemainderSecondAxis(a,b);}
				default: throw new System.Exception("axis must be 1 or 2");
			}
			
		} 
	   // Both feeder matricies must fit exactly into the domain matrix and the shared array aligns with the row order of the domain
        private static double[,] RemainderFirstAxis(double[,] a, int[] b) {
			// Dependent Array
            int aRows;
            int aColumns;
            GetMatBounds(a, out aRows, out aColumns);
			// b must have one entry per row of a, or a single entry broadcast over all of a.
			if (aRows!=b.Length) {
				if (b.Length==1) return Remainder(a,b[0]);
				throw new System.Exception("b.Length does not equal the number of rows in a.");
			}
			// return array
			double[,] matrix = new double[aRows, aColumns];
            for (int i = 0; i < aRows; i++) {
                for (int j = 0; j < aColumns; j++) {
						matrix[i, j] = Remainder(a[i, j], b[i]);
                }
            }
			return matrix;
        }
		}
}
