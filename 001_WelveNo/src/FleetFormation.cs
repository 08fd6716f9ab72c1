/*
 * Maps a 9 by 9 placement grid, addressed by offsets from -4 to 4 around its center, to placement
 * zones, packed cell codes and world positions. Offsets become array indices by adding 4, and
 * OffsetX and OffsetY subtract it again.
 */
using UnityEngine;

public class FleetFormation
{
	public enum PlaceType
	{
		None,
		Left,			//	左路
		Right,			//	右路
		Center,			//	中路
		Front,			//	前排
		Back			//	后排
	}

	private const PlaceType
		N = PlaceType.None,
		L = PlaceType.Left,
		R = PlaceType.Right,
		C = PlaceType.Center,
		F = PlaceType.Front,
		B = PlaceType.Back;

	/// <summary>
	/// Indexed [row, column], with the row taken from the y offset. Rows 0-1 are Back and rows 7-8
	/// are Front, and the middle rows split by column into Left, Center and Right.
	/// </summary>
	public static PlaceType[,] placeTypes =
	{   {B, B, B, B, B, B, B, B, B},
		{B, B, B, B, B, B, B, B, B},
		{L, L, C, C, C, C, C, R, R},
		{L, L, C, C, C, C, C, R, R},
		{L, L, C, C, C, C, C, R, R},
		{L, L, C, C, C, C, C, R, R},
		{L, L, C, C, C, C, C, R, R},
		{F, F, F, F, F, F, F, F, F},
		{F, F, F, F, F, F, F, F, F} };

	public const float unitPlaceLength = 400f;		//	战斗单位摆放每格间距的长度
	public const int xCount = 9;					//	战斗单位摆放网格横向个数
	public const int yCount = 9;					//	战斗单位摆放网格纵向个数

	private const int COOR_Y_M = 100;				//	战斗单位摆放用坐标偏移量计算参数

	public FleetFormation ()
	{
	}

	public static int OffsetToCoordinate(int x, int y)
	{
		int offsetX = x + 4;
		int offsetY = y + 4;
		//	用一种数学办法获得个下标转换结果（与二维数组下标对应）
		int n = offsetY * COOR_Y_M + offsetX;
		return n;
	}

	public static int CoordinateToOffsetX(int coord)
	{
		// Returns the column index, not the offset: 603 gives 3, and OffsetX(3) turns that back
		// into -1.
		return coord % COOR_Y_M;
	}

	public static int CoordinateToOffsetY(int coord)
	{
		return coord / COOR_Y_M;
	}

	public static Vector3 OffsetToUnitPosition(int x, int y)
	{
		return new Vector3(x * unitPlaceLength, y * unitPlaceLength, 0);
	}

	/// <summary>
	/// 返回传入的偏移值所对应的网格类型
	/// </summary>
	/// <param name="offsetX">Offset x.</param>
	/// <param name="offsetY">Offset y.</param>
	public static PlaceType GetPlaceType(int offsetX, int offsetY)
	{
		// Offsets outside -4 to 4 index past the array and throw.
		int x = offsetX + 4;
		int y = offsetY + 4;
		return placeTypes[y, x];
	}

	/// <summary>
	/// 将网格坐标转换回偏移坐标
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	public static int OffsetX(int x)
	{
		return x - 4;
	}

	/// <summary>
	/// 将网格坐标转换回偏移坐标
	/// </summary>
	/// <param name="y">The y coordinate.</param>
	public static int OffsetY(int y)
	{
		return y - 4;
	}

}
