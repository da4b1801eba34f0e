/*
 * Concrete QR code scanner component with no members beyond its base class.
 */
namespace EasyAR
{
    public class QRCodeScannerBehaviour : QRCodeScannerBaseBehaviour
    {
    }
}
