/*
 * Binds a ConfigurationFile to a list row. The constructor looks up the icon, name, description
 * and date views once, and OnBindListItem picks an icon from the file extension and copies the
 * file's text fields into those views.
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
	public class ConfigurationFileViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		public ImageView Image { get; set; }
		public TextView FileName { get; set; }
		public TextView Description { get; set; }
		public TextView EditedTime { get; set; }


		public ConfigurationFileViewHolder(View view) : base(view)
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
			// Items of any other type leave the row unchanged.
			if (!(listItem is ConfigurationFile configurationFile))
			{
				return;
			}

			// Extensions other than Emi and Cmi keep this empty array, so the image view gets no
			// decoded icon.
			byte[] imageBytes = new byte[0];

			switch (configurationFile.Extention)
			{
				case FileExtension.Emi:
					imageBytes = Assets.logo_emi_256;
					break;

				case FileExtension.Cmi:
					imageBytes = Assets.logo_cmi_256;
					break;
			}

			// it is OK to just use 256 icons
			Image.SetImageBitmap(BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length));

			FileName.Text = configurationFile.FileName;
			Description.Text = configurationFile.Description;
			EditedTime.Text = configurationFile.EditedTimeText;
		}
	}
}
