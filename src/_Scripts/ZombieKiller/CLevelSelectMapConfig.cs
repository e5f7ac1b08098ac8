/*
 * Builds a fixed table of 2D map coordinates and turns a level index into a position on a map that
 * repeats to the right. Init fills the list, and every other method reads that list, so Init must
 * run first. A level index is split into a cycle number and a point within the table. Each extra
 * cycle shifts the point right by the straight-line distance between the first and last points
 * plus betweenCyclesDistance. The level select uses GetDistanceFirstLast, GetLevelsCount and
 * GetBetweenCyclesDistance to size its scroll content in the same units.
 */
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CLevelSelectMapConfig : CExtendedMonoBehaviour
	{
		// list of point positions from in the level select map
		private List<CMapPoint> mapPoints = new List<CMapPoint>();
		// on every new cycle all positions are moved to the right by an additional ammount
		public float betweenCyclesDistance = 175;

		/// <summary>
		/// Appends 175 points in call order, so a list index is the level's slot within one cycle.
		/// Calling it again appends a second copy and doubles the count that every lookup divides
		/// by.
		/// </summary>
		public void Init()
		{
			// initial point (when not on map use something different)
			AddMapPoint(0, 49);
			// map the map postion of each level
			AddMapPoint(30, 198);
			AddMapPoint(180, 220);
			AddMapPoint(250, 100);
			AddMapPoint(400, 50);
			AddMapPoint(505, -49);
			AddMapPoint(400, -153);
			AddMapPoint(465, -271);
			AddMapPoint(590, -289);
			AddMapPoint(750, -130);
			AddMapPoint(820, 70);
			AddMapPoint(1160, 220);
			AddMapPoint(1350, 250);
			AddMapPoint(1520, 190);
			AddMapPoint(1652, 112);
			AddMapPoint(1670, -20);
			AddMapPoint(1490, -59);
			AddMapPoint(1420, -180);
			AddMapPoint(1500, -270);
			AddMapPoint(1650, -170);
			AddMapPoint(1920, -190);
			AddMapPoint(2250, -230);
			AddMapPoint(2390, -310);
			AddMapPoint(2570, -250);
			AddMapPoint(2620, -100);
			AddMapPoint(2550, 70);
			AddMapPoint(2650, 180);
			AddMapPoint(2800, 250);
			AddMapPoint(2920, 180);
			AddMapPoint(2870, 50);
			AddMapPoint(2970, -210);
			AddMapPoint(3250, -280);
			AddMapPoint(3292, 100);
			AddMapPoint(3351, 224);
			AddMapPoint(3500, 270);
			AddMapPoint(3620, 220);
			AddMapPoint(3720, 120);
			AddMapPoint(3642, 0);
			AddMapPoint(3690, -120);
			AddMapPoint(3860, -159);
			AddMapPoint(4150, -230);
			AddMapPoint(4387, -220);
			AddMapPoint(4520, -290);
			AddMapPoint(4660, -310);
			AddMapPoint(4820, -270);
			AddMapPoint(4890, -150);
			AddMapPoint(4750, -60);
			AddMapPoint(4690, 50);
			AddMapPoint(4770, 152);
			AddMapPoint(4921, 227);
			AddMapPoint(5075, 230);
			AddMapPoint(5170, 50);
			AddMapPoint(5220, -50);
			AddMapPoint(5280, -168);
			AddMapPoint(5400, -250);
			AddMapPoint(5550, -300);
			AddMapPoint(5690, -256);
			AddMapPoint(5790, -150);
			AddMapPoint(5900, -50);
			AddMapPoint(6070, 70);
			AddMapPoint(6290, -150);
			AddMapPoint(6500, -250);
			AddMapPoint(6680, -235);
			AddMapPoint(6810, -120);
			AddMapPoint(6890, 100);
			AddMapPoint(7020, 180);
			AddMapPoint(7180, 90);
			AddMapPoint(7150, -50);
			AddMapPoint(7020, -155);
			AddMapPoint(7110, -255);
			AddMapPoint(7320, -210);
			AddMapPoint(7420, -90);
			AddMapPoint(7450, 30);
			AddMapPoint(7570, 170);
			AddMapPoint(7700, 250);
			AddMapPoint(7860, 200);
			AddMapPoint(7950, 55);
			AddMapPoint(7790, -50);
			AddMapPoint(7820, -200);
			AddMapPoint(7980, -220);
			AddMapPoint(8200, -100);
			AddMapPoint(8250, 255);
			AddMapPoint(8420, 292);
			AddMapPoint(8530, 210);
			AddMapPoint(8610, 80);
			AddMapPoint(8570, -50);
			AddMapPoint(8520, -180);
			AddMapPoint(8630, -280);
			AddMapPoint(8840, -258);
			AddMapPoint(9000, -160);
			AddMapPoint(9120, 20);
			AddMapPoint(9202, 110);
			AddMapPoint(9300, 220);
			AddMapPoint(9450, 260);
			AddMapPoint(9550, 150);
			AddMapPoint(9500, 0);
			AddMapPoint(9520, -170);
			AddMapPoint(9670, -245);
			AddMapPoint(9850, -195);
			AddMapPoint(10092, -190);
			AddMapPoint(10320, -50);
			AddMapPoint(10620, 200);
			AddMapPoint(10820, 210);
			AddMapPoint(11000, 230);
			AddMapPoint(11200, 150);
			AddMapPoint(11220, 0);
			AddMapPoint(11150, -150);
			AddMapPoint(11280, -270);
			AddMapPoint(11400, -180);
			AddMapPoint(11520, -70);
			AddMapPoint(11650, -20);
			AddMapPoint(11810, -80);
			AddMapPoint(11920, -200);
			AddMapPoint(12070, -250);
			AddMapPoint(12200, -50);
			AddMapPoint(12310, 50);
			AddMapPoint(12420, 150);
			AddMapPoint(12550, 200);
			AddMapPoint(12690, 120);
			AddMapPoint(12800, 0);
			AddMapPoint(12920, -130);
			AddMapPoint(13050, -220);
			AddMapPoint(13200, -270);
			AddMapPoint(13350, -250);
			AddMapPoint(13500, -150);
			AddMapPoint(13630, 0);
			AddMapPoint(13880, -50);
			AddMapPoint(14000, -150);
			AddMapPoint(14120, -220);
			AddMapPoint(14280, -250);
			AddMapPoint(14410, -180);
			AddMapPoint(14550, -110);
			AddMapPoint(14680, -180);
			AddMapPoint(14820, -250);
			AddMapPoint(14990, -270);
			AddMapPoint(15110, -200);
			AddMapPoint(15220, -100);
			AddMapPoint(15332, -20);
			AddMapPoint(15450, 30);
			AddMapPoint(15570, -30);
			AddMapPoint(15760, -150);
			AddMapPoint(15900, -200);
			AddMapPoint(16050, -220);
			AddMapPoint(16225, -150);
			AddMapPoint(16320, -20);
			AddMapPoint(16400, 80);
			AddMapPoint(16520, 140);
			AddMapPoint(16660, 150);
			AddMapPoint(16822, 70);
			AddMapPoint(16930, 0);
			AddMapPoint(16990, 159);
			AddMapPoint(17230, 198);
			AddMapPoint(17380, 220);
			AddMapPoint(17450, 100);
			AddMapPoint(17600, 50);
			AddMapPoint(17705, -49);
			AddMapPoint(17600, -153);
			AddMapPoint(17665, -271);
			AddMapPoint(17790, -289);
			AddMapPoint(17950, -130);
			AddMapPoint(18020, 70);
			AddMapPoint(18360, 220);
			AddMapPoint(18550, 250);
			AddMapPoint(18720, 190);
			AddMapPoint(18852, 112);
			AddMapPoint(18870, -20);
			AddMapPoint(18690, -59);
			AddMapPoint(18620, -180);
			AddMapPoint(18700, -270);
			AddMapPoint(18850, -170);
			AddMapPoint(19120, -190);
			AddMapPoint(19450, -230);
			AddMapPoint(19690, -310);
			AddMapPoint(19870, -250);
			AddMapPoint(20000, -30);
		}

		// get viewport position of certain level
		public Vector2 GetPositionOfPointInContent(int pIndex)
		{
			// get level cycle
			int cycle = pIndex / mapPoints.Count;

			// actual position on map before the cycle offset is added
			Vector2 mapPos = GetMapPoint(pIndex % mapPoints.Count).position;
			// With 175 points, index 180 gives cycle 1 and slot 5, the point (505, -49). The
			// first-to-last distance is about 20000.16, so x ≈ 505 + 20000.16 + 175 + 200 ≈
			// 20880.2 and y stays -49. Index 5 itself gets no cycle offset: x = 505 + 200.
			Vector2 newMapPos = new Vector2(mapPos.x + cycle * GetDistanceFirstLast() + betweenCyclesDistance * cycle + 200, mapPos.y);
			return newMapPos;
		}

		// total additional distance added between cycles for the given number of levels
		public float GetBetweenCyclesDistance(int pNumOfLevels)
		{
			// Integer division runs before the multiply, so only completed cycles count. For
			// example, 400 levels give 400 / 175 = 2 and 2 * 175 = 350. With no points loaded, the
			// division throws instead of returning.
			return pNumOfLevels / mapPoints.Count * betweenCyclesDistance;
		}

		// get total count of level positions from config
		public int GetLevelsCount()
		{
			// This is the number of points per cycle, not the number of playable levels; callers
			// divide by it to scale the map width.
			return mapPoints.Count;
		}

		// get distance between first and last level position
		public float GetDistanceFirstLast()
		{
			// Guards the empty list, where there is no first or last point to index.
			if (mapPoints.Count > 0)
			{
				// Straight-line distance between the endpoints, not the length of the path through
				// every point; the cycle offset and the scroll width both use this value.
				return Vector2.Distance(mapPoints[0].position, mapPoints[mapPoints.Count - 1].position);
			}

			return 0;
		}

		private CMapPoint GetMapPoint(int pIndex)
		{
			// Only the upper bound is tested. Callers pass index % Count, which is never above
			// Count - 1 for a non-negative index.
			if (pIndex + 1 > mapPoints.Count)
			{
				CDebug.LogError("Point with " + pIndex + " is not set.");
				// A null here makes the caller fail when it reads .position, after the error is
				// logged.
				return null;
			}

			return mapPoints[pIndex];
		}

		/// <summary>
		/// Points are stored in insertion order with no duplicate check, so order in Init defines
		/// level order.
		/// </summary>
		private void AddMapPoint(float x, float y)
		{
			CMapPoint point = new CMapPoint(new Vector2(x, y));
			mapPoints.Add(point);
		}
	}

	/// <summary>
	/// Holds one map coordinate as a class, so callers that keep a reference see later changes to
	/// position.
	/// </summary>
	public class CMapPoint
	{
		// map position in x and y from map
		public Vector2 position;

		public CMapPoint(Vector2 pPosition)
		{
			position = pPosition;
		}
	}
}
