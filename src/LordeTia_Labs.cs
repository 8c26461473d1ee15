/*
 * Builds a shared lab menu list from one of three text resources, chosen by currentNode, and maps
 * scene names back to its entries. Set currentNode before calling init. init fills strLabName and
 * strLabNode and sets labCount, which bounds both lookups. The static constructor creates both
 * arrays once, with room for 279 entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.CompilerServices;


public static class LordeTia_Labs
{
	public static string[] strLabName;
	public static string[] strLabNode;
	public static int labCount;

	private static string target;
	private static string source;

	public static int conutAllK;
	public static int conutSELSALOR;
	public static int conutYPK;

	public static string currentNode;

	public static float ScrollbarVerticalValue;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static LordeTia_Labs ()
	{
		target = "🟦";
		source = "：";
		strLabName = new string [279];
		strLabNode = new string [279];
		labCount = 0;
		ScrollbarVerticalValue = 1f;

		currentNode = "";

	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void init ()
	{
		TextAsset labList = (TextAsset)Resources.Load("实验列表");
		TextAsset parentList = (TextAsset)Resources.Load("父节点");
		TextAsset childList = (TextAsset)Resources.Load("子节点");
		// Lines are split on CRLF only, so a file with bare LF newlines yields a single entry, and
		// a trailing CRLF adds an empty last entry.
		string[] lines = labList.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
		string[] parent = parentList.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
		string[] child = childList.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
		conutAllK = lines.Length;
		conutSELSALOR = parent.Length;
		conutYPK = child.Length;
		if (currentNode == "QC")
		{
			labCount = conutSELSALOR;
			for (int i = 0; i < labCount; i++)
			{
				strLabName[i] = parent[i];
				strLabNode[i] = "qsyMenu ";
			}
			return;
		}
		else if (currentNode == "YP")
		{
			labCount = conutYPK;
			for (int i = 0; i < labCount; i++)
			{
				strLabName[i] = child[i];
				strLabNode[i] = "ypsMenu ";
			}
			return;
		}
		// Any other currentNode value, including the empty default, leaves the arrays and labCount
		// as they were.
		if (currentNode == "ALL")
		{
			labCount = conutAllK;
			for (int i = 0; i < labCount; i++)
			{
				strLabName[i] = lines[i];
				strLabNode[i] = "allMenu ";
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string SceneNameToLabName (string strSceneName)
	{
		for (int i = 0; i < labCount; i++)
		{
			if (strLabName[i] == strSceneName)
			{
				// Drops the first three characters of the matched name, so a 10-character name
				// returns its last 7.
				return strLabName[i].Substring(3, strLabName[i].Length - 3);
			}
		}
		return "";
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int SceneNameToIndex (string strSceneName)
	{
		for (int i = 0; i < labCount; i++)
		{
			// Entries without the target mark need an exact match, while marked entries match when
			// they contain the scene name anywhere.
			if (strLabName[i].IndexOf(target) == -1)
			{
				if (strLabName[i] == strSceneName)
				{
					return i;
				}
			}
			if (strLabName[i].IndexOf(target) != -1)
			{
				if (strLabName[i].IndexOf(strSceneName) != -1)
				{
					return i;
				}
			}
		}
		return -1;
	}

}
