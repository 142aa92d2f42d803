/*
 * Loads sounds, checks by id whether one exists, and plays it once or looping. StopSound takes no
 * sound id.
 */
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract.Interfaces
{
    public interface ISoundService
    {
        void Load();

        bool QuerySoundExists(SoundInfoEnums soundId);

        void PlaySound(SoundInfoEnums soundId);

        void PlaySoundLooping(SoundInfoEnums soundId);

        void StopSound();
    }
}
