/*
 * Keeps global static lists of illnesses by group plus two standalone illnesses.
 */
using System.Collections.Generic;

public static class IllnessManager
{
	public static List<Illness> Basic;

	public static List<Illness> ER;

	public static List<Illness> Surgery;

	public static Illness Dead;

	public static Illness AfterTransfer;
}
