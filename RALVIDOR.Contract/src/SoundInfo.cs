/*
 * Bindable pairing of a sound id and its file name. Both setters go through Prism's SetProperty,
 * which raises PropertyChanged only when the value actually changes.
 */
using RALVIDOR.Base.Enums;
using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    public class SoundInfo : BindableBase
    {
        private string fileName;
        private SoundInfoEnums soundId;

        public SoundInfo(SoundInfoEnums soundIdParam, string fileNameParam)
        {
            FileName = fileNameParam;
            SoundId = soundIdParam;
        }

        public string FileName { get => fileName; set => SetProperty(ref fileName, value); }

        public SoundInfoEnums SoundId { get => soundId; set => SetProperty(ref soundId, value); }
    }
}
