// The older classes name some types where they stood before one copy of each was kept: the old
// RALVIDOR.Contract.AllianceType/StationType are RALVIDOR.Common.Base.Enums', and the old RALVIDOR.Infrastructure
// IController and IMessageBoxService are RALVIDOR.Contract.Interfaces' (same members). The old int tournament
// levels (1 practice, 2 qualification, 3 elimination) are RALVIDOR.Common.Base.Enums.TournamentLevel's values.
global using AllianceType = RALVIDOR.Common.Base.Enums.AllianceType;
global using StationType = RALVIDOR.Common.Base.Enums.StationType;
global using IController = RALVIDOR.Contract.Interfaces.IController;
global using IMessageBoxService = RALVIDOR.Contract.Interfaces.IMessageBoxService;
global using TournamentLevel = RALVIDOR.Common.Base.Enums.TournamentLevel;
