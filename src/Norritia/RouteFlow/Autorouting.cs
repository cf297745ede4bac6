using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Norritia.Flow;
using System.ComponentModel;

namespace Norritia.RouteFlow {
	/// <summary>
	/// Represents a request to move the position of a link point.
	/// </summary>
	public class StepEventArgs : EventArgs {

		/// <summary>
		/// Initializes a new member of the <see cref="Norritia.RouteFlow.StepEventArgs"/> class with the specified position.
		/// </summary>
		public StepEventArgs(PointF position) {
			this.Position = position;
			// The argument starts out not cancelled; a handler sets Cancel.Cancel to stop the
			// current attempt.
			this.Cancel = new CancelEventArgs(false);
		}

		/// <summary>
		/// Gets a value that if set to true indicates that the routing should stop.
		/// </summary>
		public CancelEventArgs Cancel { get; set; }

		/// <summary>
		/// Gets the position proposed to be changed.
		/// </summary>
		public PointF Position { get; internal set; }

	}

	public class Autorouting {

		#region Constants
		private const Int32 constMaxIter = 4000;           //Controls the maximum number of iterations
		private const Single constGrain = 8;               //Step length used when advancing along a segment
		private const Single constMinDistance = 16;        //Size of the area checked around the current position for obstacles
		#endregion

		#region Attributes
		private AddFlow addflow;
		private ArrayList aSegments;
		private Segment currentSegment;
		private Int32 attempt;
		private Boolean stop;
		private Single grain = constGrain;
		private Single minDist = constMinDistance;
		private Int32 iterations = constMaxIter;
		private RectangleF rcOrg = RectangleF.Empty;
		private RectangleF rcDst = RectangleF.Empty;
		private PointF ptOrg = PointF.Empty;
		private PointF ptDst = PointF.Empty;
		private PointF previousPosition = PointF.Empty;
		#endregion

		#region Construction
		/// <summary>
		/// Initializes a new instance of the <see cref="Norritia.RouteFlow.Autorouting"/> class.
		/// </summary>
		public Autorouting() {
			this.StartingMethod = StartingMethod.AllSides;
		}
		#endregion

		#region RaiseEvents

		/// <summary>
		/// Definition of the delegate for the Step event.
		/// </summary>
		public delegate void StepEventHandler(object sender, StepEventArgs e);

		/// <summary>
		/// Event for the even raising.
		/// </summary>
		public event StepEventHandler Step;

		/// <summary>
		/// Method to raise the Step event.
		/// </summary>
		protected virtual void OnStep(StepEventArgs e) {
			if (Step != null) {
				Step(this, e);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value that indicates whether to send the step event when changing positions of the link points.
		/// </summary>
		public Boolean SendStepEvent { get; set; }

		/// <summary>
		/// Gets or sets the Grain to be applied in the generation of the segments.
		/// </summary>
		public Single Grain {
			get { return this.grain; }
			set {
				// Zero or negative values are ignored and the previous grain is kept.
				if (value > 0) {
					this.grain = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum distance between the final link and the obstacles that could be between the link endpoints.
		/// </summary>
		public Single MinDistance {
			get { return this.minDist; }
			set {
				// Zero or negative values are ignored and the previous distance is kept.
				if (value > 0) {
					this.minDist = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the Starting Method.
		/// </summary>
		public StartingMethod StartingMethod { get; set; }

		#endregion

		#region Functionalities

		internal PointF CurrentPosition {
			get {
				return this.currentSegment.EndPoint;
			}
			set {
				// MoveCurrentPosition has already stored previousPosition. This assignment writes
				// the same value again, but it also keeps direct assignments, such as the one in
				// ReplaceInsideControl, in step for IsMovingAway.
				this.previousPosition = this.currentSegment.EndPoint;
				this.currentSegment.EndPoint = value;

				if (this.SendStepEvent) {
					StepEventArgs e = new StepEventArgs(this.currentSegment.EndPoint);
					this.OnStep(e);
					//If Cancel property is established in true the routing stops.
					if (e.Cancel.Cancel) {
						this.stop = true;
					}
				}
			}
		}

		/// <summary>
		/// Calculates the ideal route of the link given as parameter
		/// </summary>
		public void FindRoute(Link link) {
			if (link.Org == link.Dst) {
				return;
			}
			if (link.LineStyle != LineStyle.OrthogonalSegment) {
				return;
			}
			if (link.IsAdjustOrg == false || link.IsAdjustDst == false) {
				return;
			}

			this.FindRouteInt(link);
		}

		/// <summary>
		/// Jump size is zeroed while routing and restored at the end. An exception thrown between
		/// the two leaves the link with a jump size of 0.
		/// </summary>
		private void FindRouteInt(Link link) {
			Single saveJumpSize = link.JumpSize;
			link.JumpSize = 0;

			this.addflow = link.AddFlow;

			this.rcOrg = link.Org.Bounds;
			this.rcDst = link.Dst.Bounds;

			this.ptOrg = CenterPoint(this.rcOrg);
			this.ptDst = CenterPoint(this.rcDst);

			this.previousPosition = PointF.Empty;

			if (this.IsFirstSegmentFixed()) {
				ArrayList aSegments1 = new ArrayList();
				ArrayList aSegments2 = new ArrayList();

				Boolean ok1 = false;
				Boolean ok2 = false;
				this.attempt = 1;
				this.aSegments = aSegments1;
				this.AddFirstSegmentFixed();
				ok1 = this.BuildRoute(link);
				if (ok1) {
					this.Optimize();
				}

				this.attempt = 2;
				this.aSegments = aSegments2;
				this.AddFirstSegmentFixed();
				ok2 = this.BuildRoute(link);
				if (ok2) {
					this.Optimize();
				}

				this.aSegments = null;
				//Select the List of segments
				if (ok1) {
					this.aSegments = aSegments1;
				}
				if (ok2) {
					// A later attempt replaces the current pick only when it has strictly fewer
					// segments, so on a tie the earlier attempt wins. A failed attempt's list is
					// never chosen, even if it is shorter.
					if ((this.aSegments == null) || ((this.aSegments != null) && (this.aSegments.Count > aSegments2.Count))) {
						this.aSegments = aSegments2;
					}
				}

				if (this.aSegments != null)	{
					if (this.aSegments.Count > 0) {
						this.SetLinkPoints(link, this.aSegments);
					}
				}

				aSegments1.Clear();
				aSegments2.Clear();
			}
			else {
				ArrayList aSegments1 = new ArrayList();
				ArrayList aSegments2 = new ArrayList();
				ArrayList aSegments3 = new ArrayList();
				ArrayList aSegments4 = new ArrayList();

				Boolean ok1 = false;
				Boolean ok2 = false;
				Boolean ok3 = false;
				Boolean ok4 = false;

				this.attempt = 1;
				this.aSegments = aSegments1;
				this.AddFirstSegment(this.attempt);
				// A first segment whose orientation the starting method excludes is skipped
				// entirely. It is still added to its list, but that list is never selected because
				// its ok flag stays false.
				if (this.IsAllowed()) {
					ok1 = this.BuildRoute(link);
					if (ok1) {
						this.Optimize();
					}
				}

				this.attempt = 2;
				this.aSegments = aSegments2;
				this.AddFirstSegment(this.attempt);
				if (this.IsAllowed()) {
					ok2 = this.BuildRoute(link);
					if (ok2) {
						this.Optimize();
					}
				}

				//The next segemnts are not always necessary
				//When the starting method takes into account the position target.
				if ((this.StartingMethod == RouteFlow.StartingMethod.AllSides) || (this.StartingMethod == RouteFlow.StartingMethod.VerticalSides) || (this.StartingMethod == RouteFlow.StartingMethod.HorizontalSides)) {
					this.attempt = 3;
					this.aSegments = aSegments3;
					this.AddFirstSegment(this.attempt);
					if (this.IsAllowed()) {
						ok3 = this.BuildRoute(link);
						if (ok3) {
							this.Optimize();
						}
					}

					this.attempt = 4;
					this.aSegments = aSegments4;
					this.AddFirstSegment(this.attempt);
					if (this.IsAllowed()) {
						ok4 = this.BuildRoute(link);
						if (ok4) {
							this.Optimize();
						}
					}
				}

				this.aSegments = null;
				//Select the List of segments
				if (ok1) {
					this.aSegments = aSegments1;
				}
				if (ok2) {
					// Same rule as in the fixed-side branch: fewest segments wins, ties keep the
					// earlier attempt.
					if ((this.aSegments == null) || ((this.aSegments != null) && (this.aSegments.Count > aSegments2.Count))) {
						this.aSegments = aSegments2;
					}
				}
				if (ok3) {
					if ((this.aSegments == null) || ((this.aSegments != null) && (this.aSegments.Count > aSegments3.Count))) {
						this.aSegments = aSegments3;
					}
				}
				if (ok4) {
					if ((this.aSegments == null) || ((this.aSegments != null) && (this.aSegments.Count > aSegments4.Count))) {
						this.aSegments = aSegments4;
					}
				}

				if (this.aSegments != null)	{
					if (this.aSegments.Count > 0) {
						this.SetLinkPoints(link, this.aSegments);
					}
				}

				aSegments1.Clear();
				aSegments2.Clear();
				aSegments3.Clear();
				aSegments4.Clear();
			}

			link.JumpSize = saveJumpSize;
		}

		private Boolean IsFirstSegmentFixed() {
			return (this.StartingMethod == RouteFlow.StartingMethod.LeftSide || this.StartingMethod == RouteFlow.StartingMethod.TopSide ||
					this.StartingMethod == RouteFlow.StartingMethod.RightSide || this.StartingMethod == RouteFlow.StartingMethod.BottomSide);
		}

		private Boolean IsAllowed() {
			if (this.currentSegment.IsVertical()) {
				if (this.StartingMethod == RouteFlow.StartingMethod.BestVerticalSide || this.StartingMethod == RouteFlow.StartingMethod.VerticalSides) {
					return false;
				}
			}
			if (this.currentSegment.IsHorizontal()) {
				if (this.StartingMethod == RouteFlow.StartingMethod.BestHorizontalSide || this.StartingMethod == RouteFlow.StartingMethod.HorizontalSides) {
					return false;
				}
			}

			return true;
		}

		private void SetLinkPoints(Link link, ArrayList aSegments) {
			link.ClearPoints();
			link.SetPoint(((Segment) aSegments[0]).StartPoint, 0);
			// Each segment contributes its start point and the last one also adds its end, so n
			// segments become n+1 link points.
			for (Int32 i = 1; i < aSegments.Count; i++) {
				link.AddPoint(((Segment) aSegments[i]).StartPoint);
			}
			link.SetPoint(((Segment) aSegments[aSegments.Count - 1]).EndPoint, link.Points.Count - 1);
		}

		private Boolean BuildRoute(Link link) {
			Boolean ok = false;

			//Use iterations to make sure we won't loop for ever if we have a bug.
			for (Int32 i = 0; i < this.iterations; i++) {
				if (this.stop) {
					break;
				}

				this.MoveCurrentPosition(1);

				if (this.IsOutsideControlLimits()) {
					this.ReplaceInsideControl();
					this.AvoidObstacle();
				}
				else {

					//Obstacle management
					Node obstacle = this.GetObstacle();
					if (obstacle != null) {
						// GetObstacle returns the first intersecting node in item order. If
						// another obstacle overlaps the probe at the same time as the destination,
						// which one is reported depends on that order.
						if (obstacle == link.Dst) {
							this.AdjustLastSegment(link);
							ok = true;
							break;
						}
						else if ((obstacle != link.Org) || (this.aSegments.Count > 2)) {
							this.AvoidObstacle();
						}
					}
					else {
						//X-coord of target +/- grain
						if ((this.IsSameXCoordThanTarget() && this.currentSegment.IsHorizontal()) || (this.IsSameYCoordThanTarget() && this.currentSegment.IsVertical())) {
							this.AddSegment();
						}
						else {
							//If its moving away from the destination point, the coordinate is moved and a change of direction is made
							if (this.IsMovingAway()) {
								this.MoveCurrentPosition(1);
								//Add segments successively to mark a route that moves away from the target point
								if ((this.IsFirstSegmentFixed()) && (this.aSegments.Count == 1)) {
									this.AddSecondSegmentFixed(this.attempt);
								}
								else {
									this.AddSegment();
								}
							}
						}
					}
				}
			}

			return ok;
		}

		/// <summary>
		/// Informs whether there exists or not an obstacle was found in the actual pos.
		/// </summary>
		private Node GetObstacle() {
			// The probe is a square of side minDist centred on the current position. With the
			// default of 16 it spans 8 units on each side.
			RectangleF rcMinDist = new RectangleF(this.CurrentPosition.X - (this.minDist / 2), this.CurrentPosition.Y - (this.minDist / 2), this.minDist, this.minDist);

			Node[] nodes = this.addflow.Items.OfType<Node>().ToArray();
			foreach (Node node in nodes) {
				// Only nodes whose IsNotObstacle property reads exactly "false" are treated as
				// obstacles; every other value is skipped.
				if ((string)node.Properties["IsNotObstacle"].Value != "false") {
					continue;
				}
				if (node.Bounds.IntersectsWith(rcMinDist)) {
					return node;
				}
			}

			return null;
		}

		/// <summary>
		/// Avoid the obstacles that could be around of in the actual position.
		/// </summary>
		private void AvoidObstacle() {
			this.currentSegment.Obstacle = true;

			// If the previous segment has not hit anything yet, the current segment is discarded
			// and the previous one is extended further. Otherwise the route backs off one grain,
			// or two if it is still on the current segment, and turns.
			if (!this.IsFirstSegment() && !((Segment) this.aSegments[this.aSegments.Count - 2]).Obstacle) {
				this.aSegments.RemoveAt(this.aSegments.Count - 1);
				this.currentSegment = (Segment) this.aSegments[this.aSegments.Count - 1];
			}
			else {
				this.MoveCurrentPosition(-1);
				if (this.currentSegment.Contains(this.CurrentPosition)) {
					this.MoveCurrentPosition(-1);
				}
				this.AddSegment();
			}
		}

		/// <summary>
		/// Moves the actual position in accordance with the parameter units. 
		/// </summary>
		private void MoveCurrentPosition(Int32 units) {
			PointF position = this.CurrentPosition;

			this.previousPosition = position; 

			Single grain = units * this.grain;
			switch (this.currentSegment.MoveDir) {
				case MoveDir.North:
					position.Y -= grain;
					break;
				case MoveDir.East:
					position.X += grain;
					break;
				case MoveDir.South:
					position.Y += grain;
					break;
				case MoveDir.West:
					position.X -= grain;
					break;
			}

			this.CurrentPosition = position;
		}

		/// <summary>
		/// Ajusts the last segments in accordance with to the target extremes.
		/// </summary>
		private void AdjustLastSegment(Link link) {
			PointF position = this.CurrentPosition;

			switch (this.currentSegment.MoveDir) {
				case MoveDir.North:
					// The end point snaps to the side of the destination that faces the direction
					// of travel. For example, heading North it ends on the destination's Bottom
					// edge.
					position.Y = this.rcDst.Bottom;
					break;
				case MoveDir.East:
					position.X = this.rcDst.Left;
					break;
				case MoveDir.South:
					position.Y = this.rcDst.Top;
					break;
				case MoveDir.West:
					position.X = this.rcDst.Right;
					break;
			}

			this.CurrentPosition = position;
			this.currentSegment.EndPoint = this.CurrentPosition;
		}

		/// <summary>
		/// Adds a new segment with the adequate direction to the current coordinates
		/// </summary>
		private void AddSegment() {
			//Calculos the segment direction.
			MoveDir dir;
			// The new segment is always perpendicular to the current one and turns toward the
			// destination centre. When the position is level with the centre, the turn goes South
			// or East.
			if (!this.currentSegment.IsVertical()) {
                dir = (this.CurrentPosition.Y > this.ptDst.Y) ? MoveDir.North : MoveDir.South; 
			}
			else {
				dir = (this.CurrentPosition.X > this.ptDst.X) ? MoveDir.West : MoveDir.East; 
			}

			this.currentSegment = new Segment(this.CurrentPosition, dir);
			this.aSegments.Add(this.currentSegment);
		}

		/// <summary>
		/// Adds a new segment with the adequate direction to the current coordinates
		/// </summary>
		private void AddSecondSegmentFixed(Int32 attempt) {
			// Used only for the second segment of a fixed start. Attempt 1 turns West or North,
			// and any other attempt turns East or South, so the two fixed attempts explore
			// opposite sides.
			MoveDir dir = ((this.currentSegment.IsVertical()) ? attempt == 1 ? MoveDir.West : MoveDir.East : attempt == 1 ? MoveDir.North : MoveDir.South);

			this.currentSegment = new Segment(this.CurrentPosition, dir);
			this.aSegments.Add(this.currentSegment);
		}

		/// <summary>
		/// Adds the first segment to the route with the adequate direction.
		/// </summary>
		private void AddFirstSegmentFixed() {
			// The stop flag is reset at the start of every attempt, so cancelling from the Step
			// event only ends the attempt in progress. The remaining attempts still run.
			this.stop = false;

			MoveDir dir = MoveDir.North;
			PointF startPosition = PointF.Empty;
			switch (this.StartingMethod) {
				case StartingMethod.LeftSide:
					startPosition = new PointF(this.rcOrg.Left, this.ptOrg.Y);
					dir = MoveDir.West;
					break;
				case StartingMethod.TopSide:
					startPosition = new PointF(this.ptOrg.X, this.rcOrg.Top);
					dir = MoveDir.North;
					break;
				case StartingMethod.RightSide:
					startPosition = new PointF(this.rcOrg.Right, this.ptOrg.Y);
					dir = MoveDir.East;
					break;
				case StartingMethod.BottomSide:
					startPosition = new PointF(this.ptOrg.X, this.rcOrg.Bottom);
					dir = MoveDir.South;
					break;
			}

			this.currentSegment = new Segment(startPosition, dir);
			this.aSegments.Add(this.currentSegment);
		}

		/// <summary>
		/// Adds the first segment to the route with the adequate direction.
		/// </summary>
		private void AddFirstSegment(Int32 attempt) {
			// The stop flag is reset here too, with the same effect: a cancel only ends the
			// current attempt.
			this.stop = false;

			MoveDir dir = MoveDir.North;
			PointF startPosition = PointF.Empty;

			//The four cuadrants calcule to realize a movement to the target point.
			if (this.ptDst.X-this.ptOrg.X+(this.ptDst.Y-this.ptOrg.Y) <= 0 && this.ptDst.X-this.ptOrg.X-(this.ptDst.Y-this.ptOrg.Y) > 0) {
				switch (attempt) {
					case 1:
						startPosition = new PointF(this.ptOrg.X, this.rcOrg.Top);
						dir = MoveDir.North;
						break;
					case 2:
						if (this.ptDst.X > this.ptOrg.X) {
							startPosition = new PointF(this.rcOrg.Right, this.ptOrg.Y);
							dir = MoveDir.East;
						}
						else {
							startPosition = new PointF(this.rcOrg.Left, this.ptOrg.Y);
							dir = MoveDir.West;
						}
						break;
					case 3:
						if (this.ptDst.X > this.ptOrg.X) {
							startPosition = new PointF(this.rcOrg.Left, this.ptOrg.Y);
							dir = MoveDir.West;
						}
						else {
							startPosition = new PointF(this.rcOrg.Right, this.ptOrg.Y);
							dir = MoveDir.East;
						}
						break;
					case 4:
						startPosition = new PointF(this.ptOrg.X, this.rcOrg.Bottom);
						dir = MoveDir.South;
						break;
				}
			}
			else if (this.ptDst.X-this.ptOrg.X+(this.ptDst.Y-this.ptOrg.Y) > 0 && this.ptDst.X-this.ptOrg.X-(this.ptDst.Y-this.ptOrg.Y) > 0) {
				switch (attempt) {
					case 1:
						startPosition = new PointF(this.rcOrg.Right, this.ptOrg.Y);
						dir = MoveDir.East;
						break;
					case 2:
						if (this.ptDst.Y < this.ptOrg.Y) {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Top);
							dir = MoveDir.North;
						}
						else {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Bottom);
							dir = MoveDir.South;
						}
						break;
					case 3:
						if (this.ptDst.Y < this.ptOrg.Y) {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Bottom);
							dir = MoveDir.South;
						}
						else {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Top);
							dir = MoveDir.North;
						}
						break;
					case 4:
						startPosition = new PointF(this.rcOrg.Left, this.ptOrg.Y);
						dir = MoveDir.West;
						break;
				}
			}
			else if (this.ptDst.X-this.ptOrg.X+(this.ptDst.Y-this.ptOrg.Y) > 0 && this.ptDst.X-this.ptOrg.X-(this.ptDst.Y-this.ptOrg.Y) <= 0) {
				switch (attempt) {
					case 1:
						startPosition = new PointF(this.ptOrg.X, this.rcOrg.Bottom);
						dir = MoveDir.South;
						break;
					case 2:
						if (this.ptDst.X < this.ptOrg.X) {
							startPosition = new PointF(this.rcOrg.Left, this.ptOrg.Y);
							dir = MoveDir.West;
						}
						else {
							startPosition = new PointF(this.rcOrg.Right, this.ptOrg.Y);
							dir = MoveDir.East;
						}
						break;
					case 3:
						if (this.ptDst.X < this.ptOrg.X) {
							startPosition = new PointF(this.rcOrg.Right, this.ptOrg.Y);
							dir = MoveDir.East;
						}
						else {
							startPosition = new PointF(this.rcOrg.Left, this.ptOrg.Y);
							dir = MoveDir.West;
						}
						break;
					case 4:
						startPosition = new PointF(this.ptOrg.X, this.rcOrg.Top);
						dir = MoveDir.North;
						break;
				}
			}
			else if (this.ptDst.X-this.ptOrg.X+(this.ptDst.Y-this.ptOrg.Y) <= 0 && this.ptDst.X-this.ptOrg.X-(this.ptDst.Y-this.ptOrg.Y) <= 0) {
				switch (attempt) {
					case 1:
						startPosition = new PointF(this.rcOrg.Left, this.ptOrg.Y);
						dir = MoveDir.West;
						break;
					case 2:
						if (this.ptDst.Y < this.ptOrg.Y) {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Top);
							dir = MoveDir.North;
						}
						else {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Bottom);
							dir = MoveDir.South;
						}
						break;
					case 3:
						if (this.ptDst.Y < this.ptOrg.Y) {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Bottom);
							dir = MoveDir.South;
						}
						else {
							startPosition = new PointF(this.ptOrg.X, this.rcOrg.Top);
							dir = MoveDir.North;
						}
						break;
					case 4:
						startPosition = new PointF(this.rcOrg.Right, this.ptOrg.Y);
						dir = MoveDir.East;
						break;
				}
			}

			this.currentSegment = new Segment(startPosition, dir);
			this.aSegments.Add(this.currentSegment);
		}

		/// <summary>
		/// Delete unnecessary segments of a link route.
		/// </summary>
		private void Optimize() {
			// With fewer than 4 segments there is no pair of segments three apart, so there is
			// nothing to shortcut.
			if (this.aSegments.Count < 4) {
				return;
			}

			//First: We meet other unnedded segments of a link.
			Boolean modified;
			do {
				modified = false;

				PointF ptO;

				// If segment i and segment i+3 cross strictly inside both of them, the two
				// segments between them form a detour. The route is cut at the crossing point.
				for (Int32 iItem = 0; iItem < this.aSegments.Count-3; iItem++) {
					Segment SegmentO = (Segment) this.aSegments[iItem];
					Segment SegmentM = (Segment) this.aSegments[iItem+3];

					ptO = PointF.Empty;
					//Calculate the free crossing point.
					if (SegmentO.IsHorizontal()) {
						ptO = new PointF(SegmentM.StartPoint.X, SegmentO.StartPoint.Y);
					}
					else if (SegmentO.IsVertical()) {
						ptO = new PointF(SegmentO.StartPoint.X, SegmentM.StartPoint.Y);
					}

					//Only join the segments if he crossing point is free.
					if (SegmentO.StrictlyContains(ptO) && SegmentM.StrictlyContains(ptO)) {
						modified = true;

						SegmentO.EndPoint = ptO;
						SegmentM.StartPoint = ptO;

						// The higher index is removed first so that iItem+1 still refers to the
						// intended segment. The scan then restarts because the indices have
						// shifted.
						this.aSegments.RemoveAt(iItem+2);
						this.aSegments.RemoveAt(iItem+1);

						break;
					}
				}
			} while (modified);

			//Second: Try to minimize the link geometry.
			do {
				modified = false;
				for (Int32 iItem = 0; iItem < this.aSegments.Count-3; iItem++) {
					Segment SegmentO = (Segment) this.aSegments[iItem];
					Segment SegmentM = (Segment) this.aSegments[iItem+2];
					Segment SegmentP = (Segment) this.aSegments[iItem+3];

					// Distances measured from the start of O test that M doubles back and P moves
					// outward again. If the box spanned by the ends of O and M holds no obstacle,
					// the route is cut straight across to P.
					if ((Distance(SegmentM.EndPoint, SegmentO.StartPoint) <= Distance(SegmentM.StartPoint, SegmentO.StartPoint)) && (Distance(SegmentP.EndPoint, SegmentO.StartPoint) >= Distance(SegmentP.StartPoint, SegmentO.StartPoint))) {

						PointF Pt1 = SegmentO.EndPoint;
						PointF Pt2 = SegmentM.EndPoint;

						RectangleF rc = new RectangleF(Math.Min(Pt1.X, Pt2.X), Math.Min(Pt1.Y, Pt2.Y), Math.Abs(Pt2.X-Pt1.X), Math.Abs(Pt2.Y-Pt1.Y));

						Boolean obs = false;
						Node[] nodes = this.addflow.Items.OfType<Node>().ToArray();
						foreach (Node node in nodes) {
							if ((string) node.Properties["IsNotObstacle"].Value != "false") {
								continue;
							}
							if (node.Bounds.IntersectsWith(rc)) {
								obs = true;
								break;
							}
						}
						if (!obs) {
							modified = true;

							PointF pt = PointF.Empty;
							//Calculate the new crossing point.
							if (SegmentO.IsHorizontal()) {
								pt = new PointF(SegmentP.StartPoint.X, SegmentO.StartPoint.Y);
							}
							else if (SegmentO.IsVertical()) {
								pt = new PointF(SegmentO.StartPoint.X, SegmentP.StartPoint.Y);
							}

							SegmentO.EndPoint = pt;
							SegmentP.StartPoint = pt;

							// Same removal order and restart as in the first pass.
							this.aSegments.RemoveAt(iItem+2);
							this.aSegments.RemoveAt(iItem+1);

							break;
						}
					}
				}

			} while (modified);
		}

		/// <summary>
		/// Indicates wether the route advances in the path of the target point.
		/// </summary>
		private Boolean IsMovingAway() {
			return (Distance(this.CurrentPosition, this.ptDst) > Distance(this.previousPosition, this.ptDst));
		}

		/// <summary>
		/// Indicates wether the actual position has the same X-coord that destiny point, applying the grain...
		/// </summary>
		private Boolean IsSameXCoordThanTarget() {
			return ((this.CurrentPosition.X >= this.ptDst.X - this.grain/2) && (this.CurrentPosition.X <= this.ptDst.X + this.grain/2));
		}

		/// <summary>
		/// Indicates wether the actual position has the same Y-coord that destiny point, applying the grain...
		/// </summary>
		private Boolean IsSameYCoordThanTarget() {
			return ((this.CurrentPosition.Y >= this.ptDst.Y - this.grain/2) && (this.CurrentPosition.Y <= this.ptDst.Y + this.grain/2));
		}

		/// <summary>
		/// Indicates wether the actual position is outside the limits designed by the coords 0,0 point.
		/// </summary>
		private Boolean IsOutsideControlLimits() {
			// Only negative coordinates are treated as out of bounds; there is no upper limit.
			return ((this.CurrentPosition.X < 0) || (this.CurrentPosition.Y < 0));
		}

		/// <summary>
		/// Replace the actual position if it is outside by the inside control limits.
		/// </summary>
		private void ReplaceInsideControl() {
			PointF position = this.CurrentPosition;
			// Clamping to minDist/2 (8 by default) keeps the probe square from reaching below
			// zero.
			position.X = Math.Max(this.minDist/2, position.X);
			position.Y = Math.Max(this.minDist/2, position.Y);
			this.CurrentPosition = position;
		}

		/// <summary>
		/// Indicates wether this is the first segment of the route or not.
		/// </summary>
		private Boolean IsFirstSegment() {
			return (this.aSegments.Count == 1);
		}

		#endregion

		#region Static Methods

		private static PointF CenterPoint(RectangleF rc) {
            return new PointF(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
		}

		private static Single Distance(PointF pt1, PointF pt2) {
			// This is Manhattan distance: for (0,0) and (3,4) it returns 7, not 5.
			return Math.Abs(pt1.X-pt2.X)+Math.Abs(pt1.Y-pt2.Y);
		}

		#endregion


		#region Internal Clases and Structures

		internal class Segment {

			internal Segment(PointF pt, MoveDir dir) {
				this.StartPoint = pt;
				this.EndPoint = pt;
				this.MoveDir = dir;
				this.Obstacle = false;
			}

			internal Boolean Contains(PointF pt) {
				if (this.IsHorizontal()) {
					if ((pt.X >= Math.Min(this.StartPoint.X, this.EndPoint.X)) && (pt.X <= Math.Max(this.StartPoint.X, this.EndPoint.X))) {
						// This uses exact float equality on the fixed coordinate, so a point that
						// is off by any fraction is not contained.
						return (pt.Y == this.StartPoint.Y);
					}
				}
				else {
					if ((pt.Y >= Math.Min(this.StartPoint.Y, this.EndPoint.Y)) && (pt.Y <= Math.Max(this.StartPoint.Y, this.EndPoint.Y))) {
						return (pt.X == this.StartPoint.X);
					}
				}
				return false;
			}

			internal Boolean StrictlyContains(PointF pt) {
				if (this.IsHorizontal()) {
					// The ends are excluded, so a crossing exactly at a bend does not count as a
					// shortcut.
					if ((pt.X > Math.Min(this.StartPoint.X, this.EndPoint.X)) && (pt.X < Math.Max(this.StartPoint.X, this.EndPoint.X))) {
						return (pt.Y == this.StartPoint.Y);
					}
				}
				else {
					if ((pt.Y > Math.Min(this.StartPoint.Y, this.EndPoint.Y)) && (pt.Y < Math.Max(this.StartPoint.Y, this.EndPoint.Y))) {
						return (pt.X == this.StartPoint.X);
					}
				}
				return false;
			}

			internal Boolean IsVertical() {
				return (this.MoveDir == MoveDir.North || this.MoveDir == MoveDir.South);
			}

			internal Boolean IsHorizontal() {
				return (this.MoveDir == MoveDir.East || this.MoveDir == MoveDir.West);
			}

			internal MoveDir MoveDir { get; set; }

			internal PointF StartPoint { get; set; }

			internal PointF EndPoint { get; set; }

			internal Boolean Obstacle { get; set; }

		}

		internal enum MoveDir {North, East, South, West};

		#endregion

	}
}
