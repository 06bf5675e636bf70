/*
 * Contract for loading, migrating, exporting and publishing device configurations in plain or EMI
 * file form. It also tracks the current view model and window title, and computes changes between
 * two devices.
 */
using System.Threading.Tasks;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi;
using Application.Core.Domain.MemoryMap;
using Application.Core.Models;
using VALNOTEC.Config.Two.Core.Models;
using Application.Core.MvvmApp.ViewModels;

namespace VALNOTEC.Config.Two.Core.Services.ConfigurationService
{
	using Config = Application.Core.Domain.MemoryMap.Config;

	public interface IConfigurationService
	{
		/// <summary>
		/// The bool result reports whether the content was loaded; isEmiFile selects how
		/// fileContent is read.
		/// </summary>
		Task<bool> LoadConfiguration(byte[] fileContent, bool isEmiFile, string code, bool displayLoadMessage);

		Task<bool> MigrateConfiguration(IDevice deviceToImportFrom, EmiConfig emiConfigToImport, IDevice targetDevice);

		byte[] GetFileContent(bool isEmiFile);

		void PublishNewConfiguration();

		void UpdateTitle(string configFilePath, DeviceType deviceType, bool fromFile);

		ConfigurationTitle GetConfigurationTitle();

		BaseViewModel CurrentViewModel { get; set; }

		WhatWasChangedModel GetWhatWasChanged(IDevice baseDevice, IDevice currentDevice);

		bool ConfigurationReRead { get; set; }

		/// <summary>
		/// Config here is the memory map Config type, through the alias above.
		/// </summary>
		Config GetConfigClone(Config backupConfig);

		AccessToEmiFileResult AccessToEmiFromCode(string code, EmiConfig emiConfig);
	}
}
