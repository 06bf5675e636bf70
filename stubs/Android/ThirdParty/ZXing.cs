// Stand-in for ZXing.Net.Mobile (ZXing, ZXing.Mobile): there is no camera here, so a scan ends as cancelled
// (Scan returns null), which is what the real scanner returns when the user backs out.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;

namespace ZXing
{
    public enum BarcodeFormat
    {
        AZTEC = 1,
        CODABAR = 2,
        CODE_39 = 4,
        CODE_93 = 8,
        CODE_128 = 16,
        DATA_MATRIX = 32,
        EAN_8 = 64,
        EAN_13 = 128,
        ITF = 256,
        MAXICODE = 512,
        PDF_417 = 1024,
        QR_CODE = 2048,
        RSS_14 = 4096,
        RSS_EXPANDED = 8192,
        UPC_A = 16384,
        UPC_E = 32768
    }

    public class Result
    {
        public Result(string text, BarcodeFormat format)
        {
            Text = text;
            BarcodeFormat = format;
        }

        public string Text { get; }
        public BarcodeFormat BarcodeFormat { get; }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? TryHarder { get; set; }
        public bool? AutoRotate { get; set; }
        public bool? UseFrontCameraIfAvailable { get; set; }
    }

    public class MobileBarcodeScanner
    {
        public static Android.App.Application Application { get; private set; }

        public static void Initialize(Android.App.Application application) => Application = application;

        public bool UseCustomOverlay { get; set; }
        public View CustomOverlay { get; set; }
        public string TopText { get; set; }
        public string BottomText { get; set; }
        public MobileBarcodeScanningOptions LastOptions { get; private set; }

        public Task<Result> Scan() => Scan(new MobileBarcodeScanningOptions());

        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            LastOptions = options;
            return Task.FromResult<Result>(null);
        }

        /// <summary>
        /// Does nothing here, while the library's Cancel closes an open scanner screen.
        /// </summary>
        public void Cancel()
        {
        }
    }
}

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        /// <summary>
        /// Ignores the result here, while the library passes it on to its pending camera permission
        /// request.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
