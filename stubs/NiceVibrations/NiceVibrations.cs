// Stand-in for the Nice Vibrations device part (not the real one): there is no motor here, so each
// vibration says so on standard output.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public class NiceVibrationsDemoManager : MonoBehaviour
    {
        public void TriggerSuccess()
        {
            System.Console.WriteLine("[vibrate] success");
        }

        public void TriggerVibrate()
        {
            System.Console.WriteLine("[vibrate] vibrate");
        }

        public void TriggerWarning()
        {
            System.Console.WriteLine("[vibrate] warning");
        }

        public void TriggerDefault()
        {
            System.Console.WriteLine("[vibrate] default");
        }
    }
}

// GameManager names this namespace; nothing of it is called.
namespace MoreMountains.Feedbacks
{
}
