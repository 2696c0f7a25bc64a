/*
 * Holds two coefficient lists and a Complex value, and treats the lists like polynomials. Addition
 * adds entries at the same index and multiplication convolves the lists, while the Complex parts
 * are added or multiplied directly. The constructors taking values and every operator pass the
 * lists through ifZeroCut, which removes trailing zero entries. That keeps equal values at equal
 * lengths, so equality can compare entry by entry. Text input follows inputSchema and is read with
 * getSplit and getArraySplit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Analysis_Part
{
    [Serializable()]
	public class Info: Parser
	{
		///Metadata
		private double[] mem0;
		private Test1[] mem1;
		private Complex mem2;

public Info(){}
	//Constructors
public Info(Info x){
this.mem0 = new double[x.mem0.Length];
for (int i = 0; i < x.mem0.Length; i++)
{
this.mem0[i] = x.mem0[i];
}
this.mem0 = ifZeroCut(this.mem0);
this.mem1 = new Test1[x.mem1.Length];
for (int i = 0; i < x.mem1.Length; i++)
{
this.mem1[i] = x.mem1[i];
}
this.mem1 = ifZeroCut(this.mem1);
this.mem2 = new Complex(x.mem2);

}
public Info(double[] a0, Test1[] a1, Complex a2)
{
this.mem0 = new double[a0.Length];
for (int i = 0; i < a0.Length; i++)
{
this.mem0[i] = a0[i];
}
this.mem0 = ifZeroCut(this.mem0);
this.mem1 = new Test1[a1.Length];
for (int i = 0; i < a1.Length; i++)
{
this.mem1[i] = a1[i];
}
this.mem1 = ifZeroCut(this.mem1);
this.mem2 = new Complex(a2);

}
/// <summary>
/// getSplit yields three pieces; Substring(1, Length - 2) cuts the outer bracket from each of the
/// first two.
/// </summary>
public Info(string str)
{
int[] gIdx = {0,1};
string[] spl = getSplit(str, gIdx, 3);

string arr = spl[0].Substring(1, spl[0].Length-2);
string[] arr2 = arr.Split(',');
this.mem0 = new double[arr2.Length];
for (int i = 0; i < arr2.Length; i++)
{
this.mem0[i] = Convert.ToDouble(arr2[i]);
}
this.mem0 = ifZeroCut(this.mem0);

List<string> al1 = new List<string>();
getArraySplit(spl[1].Substring(1, spl[1].Length - 2), ref al1);
// Test1 strings come in pairs: if al1 holds a, b, c and d, mem1 gets Test1 of "a,b" and of "c,d".
this.mem1 = new Test1[al1.Count / 2];
for (int i = 0; i < al1.Count; i++, i++)
{
this.mem1[i / 2] = new Test1(al1[i] + ',' + al1[i + 1]);
}
if (this.mem1.Length > 0) { this.mem1 = ifZeroCut(this.mem1); }
this.mem2 = new Complex(spl[2]);

}

//Operators
public static Info operator+(Info A, Info B)
{
Info dest = new Info();
// The result takes the length of the longer list, and the shorter list is added onto its first
// entries: [1, 2, 3] + [4, 5] gives [5, 7, 3].
if(A.mem0.Length >= B.mem0.Length)
{
dest.mem0 = new double[A.mem0.Length];
for(int i = 0; i < A.mem0.Length; i++)
{
dest.mem0[i] = A.mem0[i];
}
for(int i = 0; i < B.mem0.Length;i++)
{
dest.mem0[i] = dest.mem0[i] + B.mem0[i];
}
}else{
dest.mem0 = new double[B.mem0.Length];
for(int i = 0; i < B.mem0.Length; i++)
{
dest.mem0[i] = B.mem0[i];
}
for(int i = 0; i < A.mem0.Length;i++)
{
dest.mem0[i] = dest.mem0[i] + A.mem0[i];
}
}

dest.mem0 = ifZeroCut(dest.mem0);

if(A.mem1.Length >= B.mem1.Length)
{
dest.mem1 = new Test1[A.mem1.Length];
for (int i = 0; i < dest.mem1.Length; i++)
{
dest.mem1[i] = Test1.Zero();
}
for (int i = 0; i < A.mem1.Length; i++)
{
dest.mem1[i] = A.mem1[i];
}
for(int i = 0; i < B.mem1.Length;i++)
{
dest.mem1[i] = dest.mem1[i] + B.mem1[i];
}
}else{
dest.mem1 = new Test1[B.mem1.Length];
for (int i = 0; i < dest.mem1.Length; i++)
{
dest.mem1[i] = Test1.Zero();
}
for (int i = 0; i < B.mem1.Length; i++)
{
dest.mem1[i] = B.mem1[i];
}
for(int i = 0; i < A.mem1.Length;i++)
{
dest.mem1[i] = dest.mem1[i] + A.mem1[i];
}
}

dest.mem1 = ifZeroCut(dest.mem1);

dest.mem2 = A.mem2 + B.mem2;

return dest;
}
/// <summary>
/// Multiplies like polynomials: entry i of A times entry j of B adds into index i + j. The array
/// has one slot more than needed, and ifZeroCut removes it: [1, 2] * [3, 4] fills [3, 10, 8, 0] and
/// ends as [3, 10, 8].
/// </summary>
public static Info operator*(Info A, Info B)
{
Info dest = new Info();

dest.mem0 = new double[A.mem0.Length + B.mem0.Length];
for(int i = 0; i < A.mem0.Length; i++)
{
for(int j = 0; j < B.mem0.Length;j++)
{
dest.mem0[j + i] = dest.mem0[j + i] + ((A.mem0[i]) * (B.mem0[j]));
}
}
dest.mem0 = ifZeroCut(dest.mem0);

dest.mem1 = new Test1[A.mem1.Length + B.mem1.Length];
// Slots start as Test1.Zero() because each sum below reads a slot before writing it; the doubles
// already start at 0.
for (int e = 0; e < dest.mem1.Length; e++)
{
dest.mem1[e] = Test1.Zero();
}
for(int i = 0; i < A.mem1.Length; i++)
{
for(int j = 0; j < B.mem1.Length;j++)
{
dest.mem1[j + i] = dest.mem1[j + i] + ((A.mem1[i]) * (B.mem1[j]));
}
}
dest.mem1 = ifZeroCut(dest.mem1);
dest.mem2 = A.mem2 * B.mem2;

return dest;
}
public static bool operator==(Info A, Info B)
{
bool b2 = equals(A.mem0, B.mem0);
bool b4 = equals(A.mem1, B.mem1);
bool b5 = A.mem2 == B.mem2;
if(b2 && b4 && b5)
{
return true;
}
return false;
}

/// <summary>
/// Uses one-entry lists, the shortest length ifZeroCut keeps.
/// </summary>
public static Info Zero()
{
double[] a1 = new double[1];
a1[0] = 0;
Test1[] a2 = new Test1[1];
a2[0] = Test1.Zero();
Complex c2 = Complex.Zero();
return new Info(a1, a2, c2);
}
public static Info One()
{
double[] doubt = new double[1];
doubt[0] = 1;
Test1[] a2 = new Test1[1];
a2[0] = Test1.One();
Complex c1 = Complex.One();
return new Info(doubt, a2, c1);
}
public static string inputSchema()
{
return "[Double[]:],[Test1[]:Int32,Int32],Complex next...\nPress Enter for next row";
}
public static bool operator!=(Info A, Info B)
{
return !(A == B);
}
/// <summary>
/// Lists only nonzero entries as index:value, replaces commas in each value's text with dots, and
/// joins the three parts with slashes.
/// </summary>
public override string ToString()
{
string ds = "";
for(int i = 0; i < mem0.Length; i++)
{
if(i != mem0.Length-1 && mem0[i] != 0)
{
ds += (i)+":"+mem0[i].ToString().Replace(',', '.') + ",";
}
else if(mem0[i] != 0)
{
ds += (i) + ":" + mem0[i].ToString().Replace(',', '.');
}
}
string dt = "";
for(int i = 0; i < mem1.Length; i++)
{
if(i != mem1.Length-1 && mem1[i] != Test1.Zero())
{
dt += (i)+":"+mem1[i].ToString().Replace(',', '.') + ",";
}
else if(mem1[i] != Test1.Zero())
{
dt += (i) + ":" + mem1[i].ToString().Replace(',', '.');
}
}

return ds + "/" + dt + "/" + mem2.ToString();
}

/// <summary>
/// Drops zeros from the end by recursion but always keeps one entry: [3, 0, 0] becomes [3], and [0,
/// 0] becomes [0]. The array must not be empty.
/// </summary>
public static double[] ifZeroCut(double[] a){

if(a.Length == 1){return a;}
if(a[a.Length-1] != 0){return a;}

double[] ret = new double[a.Length - 1];
for(int i = 0; i<a.Length-1; i++)
{
ret[i] = a[i];
}
return ifZeroCut(ret);

}

public static bool equals(double[] a, double[] b)
{
if(a.Length != b.Length)
{return false;}
for(int i=0; i<a.Length; i++)
{
if(a[i] != b[i]){return false;}
}
return true;
}


/// <summary>
/// Trims the same way, testing against Test1.Zero().
/// </summary>
public static Test1[] ifZeroCut(Test1[] a)
{
if(a.Length == 1){return a;}
if(a[a.Length-1] != Test1.Zero()){return a;}

Test1[] ret = new Test1[a.Length - 1];
for(int i = 0; i<a.Length-1; i++)
{
ret[i] = a[i];
}
return ifZeroCut(ret);
}

public static bool equals(Test1[] a, Test1[] b)
{
if(a.Length != b.Length)
{return false;}
for(int i=0; i<a.Length; i++)
{
if(a[i] != b[i]){return false;}
}
return true;
}

/// <summary>
/// Splits and strips the text like the string constructor. Returns false when a double fails to
/// convert or a Test1 check throws; otherwise the result is Complex.allowedStrings of the third
/// piece.
/// </summary>
public static bool allowedStrings(string str)
{
bool r = true;
int[] gIdx = { 0, 1 };
string[] spl = getSplit(str, gIdx, 3);

string arr = spl[0].Substring(1, spl[0].Length - 2);
string[] all = arr.Split(',');
for (int i = 0; i < all.Length; i++)
{
try
{
Convert.ToDouble(all[i]);
}
catch (Exception)
{
return false;
}
}
List<string> al1 = new List<string>();
getArraySplit(spl[1].Substring(1, spl[1].Length - 2), ref al1);


for (int i = 0; i < al1.Count; i++, i++)
{
try
{
Test1.allowedStrings(al1[i] + ',' + al1[i + 1]);
}
catch (Exception)
{
return false;
}
}
                    r = Complex.allowedStrings(spl[2]);
                return r;}
	}
}
