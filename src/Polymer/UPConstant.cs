/*
 * Integer codes for choosing an SDK zone, plus an enum of privacy-access statuses numbered upward
 * from 0.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Polymer
{ 
	public class UPConstant
	{
		public const int SDKZONE_FOREIGN = 0;
		public const int SDKZONE_CHINA = 1;
		public const int SDKZONE_AUTO = 2;
		public enum UPAccessPrivacyInfoStatusEnum
		{
			UPAccessPrivacyInfoStatusUnkown = 0, // 未知
			UPAccessPrivacyInfoStatusAccepted, // 接受
			UPAccessPrivacyInfoStatusDefined, // 拒绝
			UPAccessPrivacyInfoStatusFailed, // 失败
		};
	}
}
