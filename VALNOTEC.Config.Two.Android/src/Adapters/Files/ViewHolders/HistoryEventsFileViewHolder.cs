/*
 * Binds a HistoryEventsFile to a list row that shows an icon, name and edited time, with no
 * description. Like the other file holders, it looks up the configuration file view ids, which its
 * layout must provide.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.Models;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Models;

namespace VALNOTEC.Config.Two.Android.Adapters.Files.ViewHolders
{
	public class HistoryEventsFileViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		public ImageView Image { get; set; }
		public TextView FileName { get; set; }
		public TextView EditedTime { get; set; }
		

		public HistoryEventsFileViewHolder(View view) : base(view)
		{
			if (view == null)
			{
				return;
			}

			Image = view.FindViewById<ImageView>(Resource.Id.configuration_file_image_view);
			FileName = view.FindViewById<TextView>(Resource.Id.configuration_file_name_text_view);
			EditedTime = view.FindViewById<TextView>(Resource.Id.configuration_file_date_text_view);
		}

		public void OnBindListItem(object listItem)
		{
			// Items of any other type are ignored.
			if (!(listItem is HistoryEventsFile historyEventsFile))
			{
				return;
			}

			// Csv, Hst and Log each get their own icon; any other extension keeps this empty
			// array, so no icon is decoded.
			byte[] imageBytes = new byte[0];

			switch (historyEventsFile.Extention)
			{
				case FileExtension.Csv:
					imageBytes = Assets.csv;
					break;

				case FileExtension.Hst:
					imageBytes = Assets.logo_history_256;
					break;

				case FileExtension.Log:
					imageBytes = Assets.log;
					break;
			}

			// it is OK to just use 256 icons
			Image.SetImageBitmap(BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length));

			FileName.Text = historyEventsFile.FileName;
			EditedTime.Text = historyEventsFile.EditedTimeText;
		}
	}
}
