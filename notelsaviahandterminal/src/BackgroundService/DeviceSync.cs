/*
 * Exchanges the device record with the cloud in two steps on each run. The local record is
 * uploaded first, and then the cloud copy is read and written locally when the local rowversion
 * compares lower. The download also refreshes the store name. When the blocked state differs
 * between cloud and local, it stores the new state and brings the main menu activity to the front.
 * Both steps use the cloudService field set at the start of Synchronize. Rowversions are kept
 * locally as hex strings and converted to bytes for the cloud and for comparison.
 */
using BusinessLibrary;
using BusinessLibrary.Common;
using BusinessLibrary.Utils;
using DTOLibrary.Device;
using RetailLinkWebService.Models.V6;
using System.Diagnostics;
using System.Linq;

namespace no.telsavia.handterminal.BackgroundService
{
    public class DeviceSync : BaseSync
    {
        private TsCloudServiceClient cloudService;
        public DeviceSync(AndroidContext context, int? deviceID) :
            base(context, deviceID, true)
        {

        }

        protected override bool Synchronize()
        {
            // This is set before either step runs, because both helpers read the field.
            cloudService = context.CreateCloudService();

            var sw = Stopwatch.StartNew();
            UploadDeviceInfo();
            TsLog.LogAction("DeviceSync", "UploadDeviceInfo", sw.Elapsed, "");
            sw.Restart();
            DownloadDeviceInfo();
            TsLog.LogAction("DeviceSync", "DownloadDeviceInfo", sw.Elapsed, "");
            sw.Restart();
            return false;
        }

        private void UploadDeviceInfo()
        {
            var devices = context.Device.GetAllDevices();

            // Only the first record is uploaded, and extra records are logged as an error but left
            // in place.
            if (devices.Count > 1)
                TsLog.LogError("DeviceSync", "Device inneholder mer enn en record!");

            DeviceDTO device = devices.FirstOrDefault();

            if (device != null)
            {
                cloudService.UpdateDeviceInfo(MapDeviceDTOToDeviceModel(device));
            }
        }

        private void DownloadDeviceInfo()
        {
            if (deviceID == null || deviceID == 0)
                return;

            DeviceModel_V6 model = cloudService.GetDeviceByID((int)this.deviceID);

            if (model == null)
                return;

            DeviceDTO remoteDevice = MapDeviceModelToDeviceDTO(model);

            // This runs before the rowversion check, so the store name is refreshed on every run
            // that gets a cloud record, with a missing chain store ID sent as 0.
            context.Settings.StoreName = cloudService.GetStoreNameByChainStoreID(model.ChainStoreID ?? 0);

            DeviceDTO localDevice = context.Device.Get((int)this.deviceID);
            // The comparison uses the local record as it was before this run writes to it.
            bool blockStateHasChanged = HasBlockedStateChanged(remoteDevice.BlockedState, localDevice?.BlockedState);
            byte[] localRowVersion = localDevice != null ? ByteArrayUtils.StringToByteArray(localDevice.RowVersion) : null;
            byte[] remoteRowVersion = remoteDevice != null ? ByteArrayUtils.StringToByteArray(remoteDevice.RowVersion) : null;

            // A negative result means the local rowversion is the lower one, so the cloud record
            // is stored and its alias becomes the device name.
            if (new ByteArrayUtils().Compare(localRowVersion, remoteRowVersion) < 0)
            {
                if (localDevice != null)
                    context.Device.Update(remoteDevice);
                else
                    context.Device.Insert(remoteDevice);

                context.Settings.DeviceName = remoteDevice.Alias;
            }

            if (blockStateHasChanged)
                HandleBlockedState(remoteDevice);
        }

        /// <summary>
        /// Re-reads the local record, which the step above may just have replaced, and writes only
        /// the blocked state if it still differs. NewTask is needed because the activity is started
        /// from the application context, not from an activity.
        /// </summary>
        void HandleBlockedState(DeviceDTO remoteDevice)
        {
            DeviceDTO deviceDTO = context.Device.Get((int)this.deviceID);
            if (deviceDTO.BlockedState != remoteDevice.BlockedState)
            {
                deviceDTO.BlockedState = remoteDevice.BlockedState;
                context.Device.Update(deviceDTO);
            }

            Android.Content.Intent mainIntent = new Android.Content.Intent(global::Android.App.Application.Context, typeof(MainMenuActivity));
            mainIntent.AddFlags(Android.Content.ActivityFlags.BroughtToFront | Android.Content.ActivityFlags.NewTask);
            global::Android.App.Application.Context.StartActivity(mainIntent);
        }

        private DeviceModel_V6 MapDeviceDTOToDeviceModel(DeviceDTO dto)
        {
            return new DeviceModel_V6()
            {
                Alias = dto.Alias,
                ChainStoreID = dto.ChainStoreID,
                HardwareID = dto.HardwareID,
                ID = dto.ID,
                Model = dto.Model,
                OS = dto.OS,
                RowVersion = ByteArrayUtils.StringToByteArray(dto.RowVersion),
                BlockedState = dto.BlockedState
            };
        }

        /// <summary>
        /// ID fills both ID and DeviceID, and a missing chain store ID becomes 0.
        /// </summary>
        private DeviceDTO MapDeviceModelToDeviceDTO(DeviceModel_V6 model)
        {
            if (model == null)
                return null;

            return new DeviceDTO()
            {
                Alias = model.Alias,
                ChainStoreID = model.ChainStoreID ?? 0,
                HardwareID = model.HardwareID,
                ID = model.ID,
                DeviceID = model.ID,
                Model = model.Model,
                OS = model.OS,
                RowVersion = ByteArrayUtils.GetHex(model.RowVersion),
                BlockedState = model.BlockedState
            };
        }

        /// <summary>
        /// Two blank values (null, empty or whitespace) count as unchanged; otherwise it is an
        /// exact string comparison. So null against "" gives false, while "A" against "a" or
        /// against null gives true.
        /// </summary>
        private bool HasBlockedStateChanged(string blockedState1, string blockedState2)
        {
            if (string.IsNullOrWhiteSpace(blockedState1) && string.IsNullOrWhiteSpace(blockedState2))
                return false;

            return blockedState1 != blockedState2;
        }
    }
}
