/*
 * Binds a FirmwareFile to a list row the same way configuration files are bound, reusing the
 * configuration file view ids, so its layout must define views with those ids.
 */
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
	public class FirmwareFileViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		public ImageView Image { get; set; }
		public TextView FileName { get; set; }
		public TextView Description { get; set; }
		public TextView EditedTime { get; set; }


		public FirmwareFileViewHolder(View view) : base(view)
		{
			if (view == null)
			{
				return;
			}

			Image = view.FindViewById<ImageView>(Resource.Id.configuration_file_image_view);
			FileName = view.FindViewById<TextView>(Resource.Id.configuration_file_name_text_view);
			Description = view.FindViewById<TextView>(Resource.Id.configuration_file_description_text_view);
			EditedTime = view.FindViewById<TextView>(Resource.Id.configuration_file_date_text_view);
		}

		public void OnBindListItem(object listItem)
		{
			// Items that are not firmware files are ignored and leave the row as it was.
			if (!(listItem is FirmwareFile FirmwareFile))
			{
				return;
			}

			// Cmf and Upd share one firmware icon; any other extension keeps this empty array, so
			// no icon is decoded.
			byte[] imageBytes = new byte[0];

			switch (FirmwareFile.Extention)
			{
				case FileExtension.Cmf:
				case FileExtension.Upd:
					imageBytes = Assets.logo_firmware_256;
					break;
			}

			// it is OK to just use 256 icons
			Image.SetImageBitmap(BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length));

			FileName.Text = FirmwareFile.FileName;
			Description.Text = FirmwareFile.Description;
			EditedTime.Text = FirmwareFile.EditedTimeText;
		}
	}
}
