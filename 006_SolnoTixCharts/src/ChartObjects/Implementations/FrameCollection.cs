/*
 * Observable list of chart frames that always starts with one default Frame. Set and Remove edit
 * the inner Items directly and raise a single Reset notification. ClearItems and Remove dispose
 * each removed frame's Container. Move shifts a frame by one place and raises a Move notification.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;

	using IxneDor.Collections;

	using SolnoTix.Charts.Interfaces;

	public class FrameCollection : ObservableCollection<IFrame>, IFrameCollection
	{
		public FrameCollection()
		{
			// The frame is added through Items, so no change event fires during construction.
			this.Items.Add(new Frame());
		}

		public void Set(IEnumerable<IFrame> data)
		{
			// CheckReentrancy throws if this runs inside a CollectionChanged handler while more
			// than one handler is attached.
			this.CheckReentrancy();

			this.Items.Clear();

			// The old frames' containers are not disposed here, unlike in ClearItems and Remove.
			data.Foreach(this.Items.Add);

			this.NotifyChanges();
		}

		public IFrame Add(FrameType type)
		{
			var frame = new Frame(type);

			this.Add(frame);

			return frame;
		}

		protected override void ClearItems()
		{
			this.CheckReentrancy();

			// Containers are disposed before the base clear raises its Reset.
			this.Items.Foreach(e => e.Container?.Dispose());

			base.ClearItems();
		}

		public void Remove(IEnumerable<IFrame> data)
		{
			this.CheckReentrancy();

			data.Foreach(
				e =>
				{
					// The container is disposed even when the frame is not in the list.
					e.Container?.Dispose();
					this.Items.Remove(e);
				});

			this.NotifyChanges();
		}

		public void Move(IFrame frame, MoveDirection direction)
		{
			var index = this.Items.IndexOf(frame);

			if (this.CanMove(index, direction))
			{
				this.Move(frame, index, direction == MoveDirection.Up ? index - 1 : index + 1);
			}
		}

		public bool CanMove(IFrame frame, MoveDirection direction)
		{
			var index = this.Items.IndexOf(frame);

			return this.CanMove(index, direction);
		}

		private bool CanMove(int index, MoveDirection direction)
		{
			// With fewer than two frames nothing can move.
			if (this.Count < 2)
			{
				return false;
			}

			switch (direction)
			{
				case MoveDirection.Up:
					return index > 0;

				case MoveDirection.Down:
					// Up needs a frame above and Down a frame below, so the first frame cannot go
					// up and the last cannot go down.
					return index < (this.Count - 1);

				default:
					throw new ArgumentOutOfRangeException("direction");
			}
		}

		private void Move(IFrame frame, int oldInex, int newIndex)
		{
			this.CheckReentrancy();

			this.Items.RemoveAt(oldInex);
			this.Items.Insert(newIndex, frame);

			// The count does not change, so only Item[] and a Move event are raised.
			this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));

			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, frame, oldInex, newIndex));
		}

		private void NotifyChanges()
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			// Reset tells listeners to reload everything, since several items changed at once.
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}
}
