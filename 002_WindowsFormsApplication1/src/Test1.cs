/*
 * Pairs a Modulo value with a LatticeZ value and applies each operation to both parts. Every
 * method sets the global Modulo.modulo to 7 before working on the Modulo part; the LatticeZ part
 * is used without any setting. Text is split into the two parts by getSplit in the constructor and
 * checked piece by piece in allowedStrings. LinearCombination solves each part on its own and
 * pairs the answers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Analysis_Part
{
    [Serializable()]
	public class Test1: Parser
	{
		///Metadata
		private Modulo mem0;
		private LatticeZ mem1;
public Test1(){}
//Constructors
public Test1(Modulo a0, LatticeZ a1)
{
mem0 = new Modulo(a0);
mem1 = new LatticeZ(a1);}
public Test1(Test1 x)
{
mem0 = new Modulo(x.mem0);
mem1 = new LatticeZ(x.mem1);
}
/// <summary>
/// Asks getSplit for two pieces, reads the first as Modulo and the second as LatticeZ.
/// </summary>
public Test1(string str)
{
int[] gIdx = new int[0];
string[] spl = getSplit(str, gIdx, 2);
Modulo.modulo = 7;
mem0 = new Modulo(spl[0]);
mem1 = new LatticeZ(spl[1]);
}
/// <summary>
/// Prompt text describing the expected input format.
/// </summary>
public static string inputSchema()
{
return "Int32,Int32 next...\nPress Enter for next row";
}
//Operators
public static Test1 operator+(Test1 a, Test1 b)
{
Modulo.modulo = 7;
Modulo c0 = a.mem0 + b.mem0;
LatticeZ c1 = a.mem1 + b.mem1;
return new Test1(c0,c1);
}

public static Test1 operator*(Test1 a, Test1 b)
{
Modulo.modulo = 7;
Modulo c0 = a.mem0 * b.mem0;
LatticeZ c1 = a.mem1 * b.mem1;
return new Test1(c0,c1);
}

/// <summary>
/// The LatticeZ parts are compared only when the Modulo parts match.
/// </summary>
public static bool operator==(Test1 a, Test1 b)
{
Modulo.modulo = 7;
if (a.mem0 != b.mem0){return false;}
if (a.mem1 != b.mem1){return false;}
return true;
}

public static bool operator!=(Test1 a, Test1 b)
{
return !(a==b);
}

//Functions
public static Test1 One()
{
Modulo.modulo = 7;
Modulo c0 = Modulo.One();
LatticeZ c1 = LatticeZ.One();
return new Test1(c0,c1);}
public static Test1 Zero()
{
Modulo.modulo = 7;
Modulo c0 = Modulo.Zero();
LatticeZ c1 = LatticeZ.Zero();
return new Test1(c0,c1);}
public override string ToString()
{
string str = "";
Modulo.modulo = 7;
string s = mem0.ToString();

string s1 = mem1.ToString();
return  str += s + "," + s1;}
/// <summary>
/// Expects a nonempty set whose rows all have the length of set[0]. Unless both parts have a
/// combination, the multiplicands stay null.
/// </summary>
public static LinearCombination<Test1> LinearCombination(List<Test1[]> set, Test1[] vec)
{
LinearCombination<Test1> result;
result.CombinationExists = true;
result.Multiplicands = new Test1[set.Count];

//erstelle Modulomatrix und LatticeZvektor 
Modulo[] modvec = new Modulo[vec.Length];
List<Modulo[]> modmatr = new List<Modulo[]>();
LatticeZ[] __LatticeZvec = new LatticeZ[vec.Length];
List<LatticeZ[]> __LatticeZmatr = new List<LatticeZ[]>();

for(int i=0; i<vec.Length; i++)
{
modvec[i] = vec[i].mem0;
__LatticeZvec[i] = vec[i].mem1;
}

for(int i=0; i<set.Count; i++)
{
Modulo[] inner_mv = new Modulo[set[0].Length];
LatticeZ[] inner___LatticeZ = new LatticeZ[set[0].Length];

for(int j=0; j<set[0].Length; j++)
{
inner_mv[j] = set[i][j].mem0;
inner___LatticeZ[j] = set[i][j].mem1;
}
modmatr.Add(inner_mv);
__LatticeZmatr.Add(inner___LatticeZ);
}


Modulo.modulo = 7;
LinearCombination<Modulo> mod_lc = Modulo.LinearCombination(modmatr, modvec);
if(mod_lc.CombinationExists == false)
{
result.CombinationExists = false;
}
 
LinearCombination<LatticeZ> __LatticeZ_lc = LatticeZ.LinearCombination(__LatticeZmatr, __LatticeZvec);
if(__LatticeZ_lc.CombinationExists == false)
{
result.CombinationExists = false;
}

if (result.CombinationExists == true)
{
for(int i=0; i<result.Multiplicands.Length; i++)
{
result.Multiplicands[i] = new Test1(mod_lc.Multiplicands[i],__LatticeZ_lc.Multiplicands[i]);
}
}
return result;}
/// <summary>
/// Checks the first comma-separated piece as Modulo and the second as LatticeZ; count starts at -1,
/// so the first piece is number 0.
/// </summary>
public static bool allowedStrings(string str)
{
string act = "";
int len = str.Length; int count = -1;
bool r = true;
for(int i = 0; i < len; i++)
{
if(str[i] != ','){act += str[i];}
if(str[i] == ',' || i == len-1)
{
Modulo.modulo = 7;
if(++count == 0){r = Modulo.allowedStrings(act);}
if(count == 1){r = r && LatticeZ.allowedStrings(act);}
act = "";}}
return r;}
	}
}
