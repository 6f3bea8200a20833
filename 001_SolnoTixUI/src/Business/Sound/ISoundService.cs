/*
 * Plays and stops sound files; Play's check flag defaults to true, beside an IsSoundOn toggle.
 */
namespace SolnoTix.UI.Business.Sound
{
    public interface ISoundService
    {
        void Play(string filePath, bool checkIsSoundOn = true);
        void Stop();
        bool IsSoundOn { get; set; }
    }
}
