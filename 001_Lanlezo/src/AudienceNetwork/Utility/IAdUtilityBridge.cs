/*
 * Contract for reading the device width and height and a plain width and height, converting a
 * device size, and a preparation step.
 */
namespace AudienceNetwork.Utility
{
	internal interface IAdUtilityBridge
	{
		double DeviceWidth();
		double DeviceHeight();
		double Width();
		double Height();
		double Convert(double deviceSize);
		void Prepare();
	}
}
