/*
 * Splits a parent rectangle among a node's children so that each child gets a rectangle whose area
 * is proportional to its Area, using a squarified layout. Split sets three shared fields: the
 * padded remaining rectangle, the non-zero areas sorted largest first, and a scale factor. It then
 * runs BuildTreeMap to the end. BuildTreeMap calls BuildTreeMapStep until every area is placed.
 * Each step fills one strip, yields its tiles, then shrinks the remaining rectangle and advances
 * _currentStart. Because the steps work through these fields, calls to Split on one instance must
 * not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;

namespace SpaceNaviBitmapExTest.Controls
{
    class SquaringAlgorithm
    {
        //Input Parameters
        IList<TreeMapNode> _areas;
        /// <summary>
        /// The part of the padded area not yet covered by strips; each step cuts a strip of
        /// thickness wh off its left or its top.
        /// </summary>
        Rect _currentRectangle;

        //Loop control
        int _currentStart;

        //Output parameters
        double _factor;
        public SquaringAlgorithm()
        {

        }

        public IEnumerable<Tuple<Rect, TreeMapNode>> Split(Rect parentRectangle, TreeMapNode parentNode, Thickness margin)
        {
            //Guard for no children or an empty area.
            double parentArea = parentNode.Area;
            // A zero parent Area would make _factor a division by zero, so nothing is laid out.
            if (parentNode.Children == null || parentNode.Children.Count() == 0 || parentArea == 0)
            {
                return Enumerable.Empty<Tuple<Rect, TreeMapNode>>();
            }

            if (
               (parentRectangle.Width - margin.Left - margin.Right <= 0)
               || (parentRectangle.Height - margin.Top - margin.Bottom <= 0))
            {
                // When the margins use up all the space, every child, including zero-area ones,
                // gets an empty rectangle at the origin instead of being dropped.
                return parentNode.Children.Select(child =>
                      new Tuple<Rect, TreeMapNode>(
                          new Rect(0, 0, 0, 0), child));
            }

            //Set global values
            _currentRectangle = new Rect(
                parentRectangle.X + margin.Left,
                parentRectangle.Y + margin.Top,
                parentRectangle.Width - margin.Left - margin.Right,
                parentRectangle.Height - margin.Top - margin.Bottom
                );

            // Zero-area children get no rectangle at all; sorting largest first is what lets
            // BuildTreeMapStep judge a strip by only its first and last items.
            _areas = parentNode.Children.Where(child => child.Area != 0).OrderByDescending(child => child.Area).ToArray();
            // Scale the areas to fit the rectangle.
            _factor = (_currentRectangle.Width * _currentRectangle.Height) / parentArea;

            // ToArray runs every step now, because the steps change shared fields that a deferred
            // sequence would read later.
            return BuildTreeMap().ToArray();
        }

        private IEnumerable<Tuple<Rect, TreeMapNode>> BuildTreeMap()
        {
            this._currentStart = 0;
            // Each step places at least one area, so there are at most _areas.Count steps.
            while (this._currentStart < this._areas.Count)
            {
                foreach (var childRectAndChild in BuildTreeMapStep())
                {
                    yield return childRectAndChild;
                }
            }
        }

        private IEnumerable<Tuple<Rect, TreeMapNode>> BuildTreeMapStep()
        {
            int tempLast = this._currentStart;
            double tempSumArea = 0, tempWorstAspect = double.PositiveInfinity;
            double wh=0;

            // Are we layout out horizontal or vertically?
            bool horizontal = (this._currentRectangle.Width > this._currentRectangle.Height);

            // Preconditions: _currentStart>=0, _currentStart<_areas.Count.
            // This combination guarantees at least one iteration.
            while (tempLast < this._areas.Count)
            {
                tempSumArea += this.GetArea(tempLast);

                wh = tempSumArea / (horizontal ? _currentRectangle.Height : _currentRectangle.Width);
                // Each tile in a strip is wh thick and area/wh long, so its ratio is area/wh²;
                // with areas sorted descending, the first and newest items are the extremes, and
                // the worse of the two is the strip's worst.
                double tempAspect = Math.Max(GetAspect(this._currentStart, wh), GetAspect(tempLast, wh));
                // An item is rejected once it makes the worst aspect grow; the first item is
                // always kept because nothing exceeds PositiveInfinity. Example: remaining 100x50
                // with areas 2500 and 2500; the first gives wh 50 and aspect 1; adding the second
                // gives wh 100 and aspect 2500/10000, inverted to 4 > 1, so only the first is
                // placed, as a 50x50 tile.
                if (tempAspect > tempWorstAspect)
                {
                    // Remove the item we just checked.
                    tempSumArea -= this.GetArea(tempLast);
                    wh = tempSumArea / (horizontal ? _currentRectangle.Height : _currentRectangle.Width);
                    // Leaves tempLast on the last accepted index, which is never below
                    // _currentStart.
                    tempLast--;
                    break;
                }
                else
                {
                    tempWorstAspect = tempAspect;
                    tempLast++;
                }
            }
            // Preconditions: Last item removed.
            if (tempLast == this._areas.Count)
            {
                // If no item was rejected, the loop stopped one past the end, so this steps back
                // to the last index.
                tempLast--;
            }

            // Layout as many rectangles as we can: [_currentStart,last]
            double x = this._currentRectangle.Left;
            double y = this._currentRectangle.Top;

            for (int i = this._currentStart; i <= tempLast; i++)
            {
                if (horizontal)
                {
                    // Tiles stack downward in a column of width wh; their heights sum to
                    // tempSumArea/wh, which equals the rectangle's height.
                    double h = this.GetArea(i) / wh;

                    yield return new Tuple<Rect, TreeMapNode>(new Rect(x, y, wh, h), this._areas[i]);
                    y += h;
                    continue;
                }

                {
                    double w = this.GetArea(i) / wh;

                    yield return new Tuple<Rect, TreeMapNode>(new Rect(x, y, w, wh), _areas[i]);
                    x += w;
                    continue;
                }
            }
            // Finish current _areas (last item removed).
            this._currentStart = tempLast + 1;

            // Make sure the object representing the remaining rectangles
            // fills up any rounding errors caused by the breakup.
            if (horizontal)
            {
                _currentRectangle = new Rect(
                    _currentRectangle.Left + wh, _currentRectangle.Top,
                    Math.Max(0, _currentRectangle.Width - wh), _currentRectangle.Height);
            }
            else
            {
                _currentRectangle = new Rect(
                    _currentRectangle.Left, _currentRectangle.Top + wh,
                    _currentRectangle.Width, Math.Max(0, _currentRectangle.Height - wh));
            }
        }

		// i in [0,areas.Length-1]
		double GetArea(int i)
		{
			// Converts a node's Area into pixel area of the padded rectangle.
			return this._areas[i].Area * this._factor;
		}

        /// <summary>
        /// 50/50, 10/100,   r = 10
        /// </summary>
        double GetAspect(int i, double wh)
        {
            double area = this.GetArea(i);
            // Example: area 100 with wh 10 gives 1, a square; area 50 with wh 10 gives 0.5, which
            // is inverted to 2.
            double aspect = area / (wh * wh);
            if (aspect < 1)
                aspect = 1 / aspect;

            return aspect;
        }

    } //SquaringAlgorithm
}
