/*
 * Declares the same byte-array read and write of a team avatar profile as
 * IGameSpecificDataService, with identical signatures.
 */
using System;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IGameSpecificRepository
    {
        byte[] GetTeamAvatarProfile(int season, Guid RALVIDORTeamId);
        void UpdateTeamAvatarProfile(int season, Guid RALVIDORTeamId, byte[] avatarInfo, bool updateModifiedData);
    }
}
