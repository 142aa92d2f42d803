/*
 * Declares reading and writing a team's avatar profile as a raw byte array, keyed by season and
 * RALVIDOR team id.
 */
using System;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IGameSpecificDataService
    {
        byte[] GetTeamAvatarProfile(int season, Guid RALVIDORTeamId);
        void UpdateTeamAvatarProfile(int season, Guid RALVIDORTeamId, byte[] avatarInfo, bool updateModifiedData);
    }
}
