using System;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// Gives access to the localised user interface texts. Every text has an ID; its string is
	/// kept in the application resources under the same name with the leading "id" replaced by
	/// "s" (id001_G_t_AppName is read from s001_G_t_AppName).
	/// </summary>
	public class TextAssets
	{
		#region Text IDs

		/// <summary>
		/// Identifies a user interface text. None means "no text" and maps to the empty string;
		/// every other name is the name of its string resource with "id" in place of "s".
		/// </summary>
		public enum ID
		{
			None,
			id001_G_t_AppName,
			id004_G_h_Minimize,
			id005_G_h_Close,
			id006_CT_h_TestAll,
			id006_CT_t_TestAll,
			id007_CT_h_Resume,
			id007_CT_h_Stop,
			id007_CT_t_Resume,
			id007_CT_t_Stop,
			id008_CT_h_ResetToDefault,
			id008_CT_t_ResetToDefault,
			id009_CT_h_ScenesTab,
			id010_CO_h_Overview,
			id011_CP_h_Intensity,
			id011_CP_t_Intensity,
			id012_CP_h_Height,
			id012_CP_t_Height,
			id013_CP_h_Disable,
			id013_CP_h_Enable,
			id013_CP_t_Disable,
			id013_CP_t_Enable,
			id014_CP_h_OK,
			id014_CP_t_OK,
			id015_CP_h_Cancel,
			id015_CP_t_Cancel,
			id018_ST_h_Save,
			id018_ST_t_Save,
			id019_ST_h_Rename,
			id019_ST_t_Rename,
			id020_ST_h_Animation,
			id020_ST_t_Animation,
			id021_ST_h_List,
			id021_ST_t_List,
			id022_ST_h_Brightness,
			id022_ST_t_Brightness,
			id023_ST_h_Start,
			id023_ST_h_Stop,
			id023_ST_t_Start,
			id023_ST_t_Stop,
			id024_ST_h_ConfigurationTab,
			id026_SPL_h_Brightness,
			id026_SPL_t_Brightness,
			id027_SPL_h_Hue,
			id027_SPL_h_Saturation,
			id027_SPL_t_Hue,
			id028_SPL_h_Disable,
			id028_SPL_h_Enable,
			id028_SPL_t_Disable,
			id028_SPL_t_Enable,
			id029_SPL_h_OK,
			id029_SPL_t_OK,
			id030_SPL_h_Cancel,
			id030_SPL_t_Cancel,
			id031_SPF_h_Intensity,
			id031_SPF_t_Intensity,
			id032_SPF_h_Disable,
			id032_SPF_h_Enable,
			id032_SPF_t_Disable,
			id032_SPF_t_Enable,
			id033_SPF_h_OK,
			id033_SPF_t_OK,
			id034_SPF_h_Cancel,
			id034_SPF_t_Cancel,
			id035_SS1_t_Title,
			id036_SS1_t_Save,
			id037_SS1_h_OK,
			id037_SS1_t_OK,
			id038_SS1_h_Cancel,
			id038_SS1_t_Cancel,
			id039_SS2_t_Title,
			id040_SS2_t_Save,
			id041_SS2_h_OK,
			id041_SS2_t_OK,
			id042_SS2_h_Cancel,
			id042_SS2_t_Cancel,
			id043_SR_t_Title,
			id044_SR_h_OK,
			id044_SR_t_OK,
			id045_SR_h_Cancel,
			id045_SR_t_Cancel,
			id046_SA_t_Title,
			id047_SA_h_SliderBottom,
			id047_SA_h_SliderTop,
			id047_SA_t_Slider,
			id048_SA_h_SliderBottom,
			id048_SA_h_SliderTop,
			id048_SA_t_Slider,
			id049_SA_h_Duration,
			id049_SA_t_Duration,
			id050_SA_h_Preview,
			id050_SA_t_Preview,
			id051_SA_h_Disable,
			id051_SA_h_Enable,
			id051_SA_t_Disable,
			id051_SA_t_Enable,
			id052_SA_h_OK,
			id052_SA_t_OK,
			id053_SA_h_Cancel,
			id053_SA_t_Cancel,
			id054_AM_h_Root,
			id054_AM_t_Root,
			id055_AM_h_Help,
			id055_AM_t_Help,
			id057_AM_h_Register,
			id057_AM_t_Register,
			id058_AM_h_Update,
			id058_AM_t_Update,
			id059_AM_h_Exit,
			id059_AM_t_Exit,
			id060_TM_h_Scene,
			id060_TM_t_Scene,
			id061_TM_h_Configuration,
			id061_TM_t_Configuration,
			id062_TM_h_Stop,
			id062_TM_t_Stop,
			id063_TM_h_Exit,
			id063_TM_t_Exit,
			id068_G_t_Seconds,
			id069_G_t_Minutes,
			id070_G_t_Hours,
			id071_G_t_Maximum,
			id072_G_t_Minimum,
			id073_CT_h_Brightness,
			id073_CT_t_Brightness,
			id074_G_t_HeightTop,
			id076_G_t_HeightBottom,
			id077_G_t_HeightNone,
			id078_CT_t_StatusEnabled,
			id079_CT_t_StatusDisabled,
			id080_G_T_warning,
			id081_VELBELIO_h_genericError,
			id082_VELBELIO_h_DLLNotFound,
			id083_VELBELIO_h_notInitialized,
			id084_VELBELIO_h_findServersFailed,
			id085_VELBELIO_h_initFailed,
			id086_VELBELIO_h_unknownServer,
			id087_VELBELIO_h_sendFailed,
			id088_CP_t_faultyDevice,
			id089_G_t_splashScreen,
			id090_G_h_warning,
			id091_G_t_OK,
			id092_G_h_Cancel,
			id092_G_t_Cancel,
			id094_SA_t_Preview,
			id095_SS2_t_Save2,
			id096_SO_h_Overview_NAS_Stopped,
			id097_SO_h_Overview_NAS_Started,
			id098_SO_h_Overview_AS_Stopped,
			id099_SO_h_Overview_AS_Started,
			id100_SO_h_Overview_LS_Stopped,
			id101_SO_h_Overview_LS_Started,
			id102_CT_h_CancelTest,
			id102_CT_t_CancelTest,
			id103_G_t_UntrustedLocation,
			id104_G_t_RunningByOtherUser,
			id113_AM_h_about,
			id113_AM_t_about,
			id114_version,
			id115_unsupported_velbeLio_system,
			id120_TM_h_Restart,
			id121_TM_h_SuspendAll,
			id122_TXT_t_Restart,
			id123_TXT_t_SuspendAll
		}

		#endregion
		#region Text Lookup

		/// <summary>
		/// Prefix of the ID names that is replaced by RESOURCE_PREFIX to form the resource key.
		/// </summary>
		private const string ID_PREFIX = "id";
		/// <summary>
		/// Prefix of the string resource names in Properties.Resources.
		/// </summary>
		private const string RESOURCE_PREFIX = "s";

		/// <summary>
		/// Returns the text for the given ID in the culture of Properties.Resources.
		/// </summary>
		/// <param name="id">ID of the text to look up.</param>
		/// <returns>The empty string for ID.None; otherwise the resource string, which is null when
		/// the resources hold no string under that key.</returns>
		public static string GetString(ID id)
		{
			if (id == ID.None)
			{
				return String.Empty;
			}

			// A value outside the enum has a numeric name; it is looked up unchanged and finds no
			// string.
			string key = id.ToString();
			if (key.StartsWith(ID_PREFIX, StringComparison.Ordinal))
			{
				key = RESOURCE_PREFIX + key.Substring(ID_PREFIX.Length);
			}
			return Properties.Resources.ResourceManager.GetString(key, Properties.Resources.Culture);
		}

		#endregion
	}
}
