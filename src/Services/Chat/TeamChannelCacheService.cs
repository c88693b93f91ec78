/*
 * Knows which team chat channels the signed-in user has: one per team of the user's teams, with the
 * team's name, program text, logo and colour. The list is read again for every full listing and
 * kept for single-channel lookups until sign-out; a channel not yet known is looked up by reading
 * the list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;

namespace LanvaNix.Services.Chat
{
	public class TeamChannelCacheService
	{
		const int TeamsPerPage = 100;
		const int MaxPages = 10;

		protected TeamService TeamService { get; }
		protected TeamChannelCache Channels { get; set; }

		public TeamChannelCacheService(TeamService teamService, AuthenticationService authenticationService)
		{
			TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
			authenticationService.LogOutSuccess += (sender, e) => Channels = null;
		}

		public virtual async Task<TeamChannelCache> GetAllChannelsAsync()
		{
			var channels = new TeamChannelCache();

			for (int page = 1; page <= MaxPages; page++)
			{
				var response = await TeamService.GetMyTeamsAsync(page, TeamsPerPage);
				var teams = response?.Result ?? new List<TSTeam>();

				foreach (var team in teams.Where(t => !string.IsNullOrEmpty(t?.Id)))
				{
					channels[team.Id] = CreateTeamChannel(team);
				}

				if (teams.Count < TeamsPerPage)
				{
					break;
				}
			}

			Channels = channels;
			return channels;
		}

		public virtual async Task<TeamChannel> GetChannelAsync(string channelId)
		{
			if (string.IsNullOrEmpty(channelId))
			{
				return null;
			}

			if (Channels is { } known && known.TryGetValue(channelId, out var channel))
			{
				return channel;
			}

			var channels = await GetAllChannelsAsync();
			channels.TryGetValue(channelId, out channel);
			return channel;
		}

		protected virtual TeamChannel CreateTeamChannel(TSTeam team)
		{
			return new TeamChannel
			{
				Id = team.Id,
				Name = team.Name,
				ProgramPrimaryText = team.ProgramPrimaryText,
				ImageUrl = team.GetTeamImage(),
				Color = team.PrimaryColor,
			};
		}
	}
}
