/*
 * Adapts a list of FileBase items for a RecyclerView and builds on GroupSelectingAdapter for
 * long-press group selection. GetItemViewType maps each item's runtime type to a view-type code.
 * GetItemLayoutId and CreateViewHolder turn that code into a layout and a matching holder. A tap
 * toggles selection when selecting mode is on; otherwise it opens the file through the view model
 * on a background task while the loading layout is shown.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using Android.App;
using System.Collections.Generic;
using System.Linq;
using VALNOTEC.Config.Two.Android.Models;
using System.Threading.Tasks;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Adapters.Files.ViewHolders;

namespace VALNOTEC.Config.Two.Android.Adapters.Files
{
	public class FileAdapter : GroupSelectingAdapter<FileBase>
	{
		/// <summary>
		/// View-type codes shared by GetItemViewType, CreateViewHolder and GetItemLayoutId; all
		/// three switches must stay in step for a file type to get both its layout and its holder.
		/// </summary>
		public const int ConfigurationFileIndex = 1;
		public const int FirmwareFileIndex = 2;
		public const int HistoryEventsFileIndex = 3;

		private readonly IFileViewModel _fileViewModel;
		private readonly LinearLayout _loadingLayout;
		
		public FileAdapter(IFileViewModel fileViewModel, RecyclerView recyclerView, LinearLayout loadingLayout, Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
		{
			_fileViewModel = fileViewModel;
			_loadingLayout = loadingLayout;
		}

		public void Add(FileBase fileBase)
		{
			Items.Add(fileBase);
			NotifyDataSetChanged();
		}

		/// <summary>
		/// A null collection is ignored, and the view is refreshed once after all items are
		/// appended rather than once per item.
		/// </summary>
		public void Add(ICollection<FileBase> filesBase)
		{
			if (filesBase == null)
			{
				return;
			}

			foreach (FileBase fileBase in filesBase)
			{
				Items.Add(fileBase);
			}

			NotifyDataSetChanged();
		}

		public void ChangeCollection(ICollection<FileBase> filesBase)
		{
			Items = filesBase;
			NotifyDataSetChanged();
		}

		public void Clear()
		{
			Items.Clear();
			NotifyDataSetChanged();
		}

		public FileBase GetItem(int position)
		{
			return Items.ElementAt(position);
		}
		
		/// <summary>
		/// An item of none of the three types yields -1, and GetItemLayoutId also returns -1 for
		/// that code.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			FileBase file = Items.ElementAt(position);

			if (file is ConfigurationFile)
			{
				return ConfigurationFileIndex;
			}

			if (file is FirmwareFile)
			{
				return FirmwareFileIndex;
			}

			if (file is HistoryEventsFile)
			{
				return HistoryEventsFileIndex;
			}

			return -1;
		}
		
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);

			if (holder is Adapters.ViewHolders.IBindableViewHolder bindableViewHolder)
			{
				FileBase file = Items.ElementAt(position);
				bindableViewHolder.OnBindListItem(file);

				// Recycled item views are bound many times; removing the same method group before
				// adding it keeps exactly one subscription per view.
				holder.ItemView.Click -= OpenEvent;
				holder.ItemView.Click += OpenEvent;
				holder.ItemView.LongClick -= StartSelectingEvent;
				holder.ItemView.LongClick += StartSelectingEvent;
			}
		}

		public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
		{
			RecyclerView.ViewHolder viewHolder = null;

			switch (viewType)
			{
				case ConfigurationFileIndex:
					viewHolder = new ConfigurationFileViewHolder(view);
					break;

				case FirmwareFileIndex:
					viewHolder = new FirmwareFileViewHolder(view);
					break;

				case HistoryEventsFileIndex:
					viewHolder = new HistoryEventsFileViewHolder(view);
					break;
			}

			return viewHolder;
		}

		public override int GetItemLayoutId(int viewType)
		{
			switch (viewType)
			{
				case ConfigurationFileIndex:
					return Resource.Layout.list_item_configuration_file;

				case FirmwareFileIndex:
					return Resource.Layout.list_item_firmware_file;

				case HistoryEventsFileIndex:
					return Resource.Layout.list_item_history_events_file;

				default:
					return -1;
			}
		}

		public override int ItemCount
		{
			get
			{
				return Items.Count;
			}
		}

		private void OpenEvent(object sender, EventArgs e)
		{
			// The position is read from the clicked view at click time rather than captured at
			// bind time, so it stays correct after items shift.
			int position = _recyclerView.GetChildAdapterPosition((View)sender);
			FileBase file = Items.ElementAt(position);

			if (IsSelectingMode())
			{
				Select(position, (View)sender);
				return;
			}

			if (!Utils.FastClickLock.CanClick())
			{
				return;
			}

			if (_loadingLayout != null)
			{
				_loadingLayout.Visibility = ViewStates.Visible;
			}

			// Open runs on the thread pool. The continuation is scheduled on the click handler's
			// synchronization context, so the loading layout is hidden from that thread, and it
			// runs whether Open completes or throws.
			Task.Run(() =>
			{
				_fileViewModel.Open(file);
			}).ContinueWith(task =>
			{
				if (_loadingLayout != null)
				{
					_loadingLayout.Visibility = ViewStates.Invisible;
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
	}
}
