/*
 * Plays a playoff match-result animation video, then runs a storyboard when playback ends or
 * fails. The constructor reads the shell's rendering selector and places one of two VLC-based
 * players in vlcPlayerControl. OnLoad takes the file path and rendering option from the
 * MatchResultPlayoffViewModel in DataContext, wires the player's callbacks and starts playback.
 * Both callbacks move to the UI thread, begin a named storyboard and hide the video element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using RALVIDOR.Audience.Module.GameSpecific.controls;
using RALVIDOR.Audience.Module.GameSpecific.ViewModels;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using System.IO;

using Vlc.DotNet.Core;


namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
	/// <summary>
	/// Interaction logic for MatchResultPlayoff.xaml
	/// </summary>
	public partial class MatchResultPlayoff : UserControl
	{
		/// <summary>
		/// OnLoad overwrites this from the view model before it is ever read.
		/// </summary>
		private AnimationRenderingType RenderingOption = AnimationRenderingType.MinimizeCPUUsage;
		private ILogger logger;
		private string AnimationFile;
		private vlcPlayerDotNet vlcDotNetPlayer;
		private vlcPlayerVlcSharp vlcSharpPlayer;

		public MatchResultPlayoff(ILogger<MatchResultPlayoff> loggerParam, IAudienceShellController shellControllerParam)
		{
			logger = loggerParam;
			InitializeComponent();
			if (vlcPlayerControl != null)
			{

				// Only the player that matches the selector is created. Any other value leaves
				// both player fields null and the host empty.
				switch (shellControllerParam.AudienceShellViewModel.AnimationRenderingSelector)
				{
					case AnimationRenderingType.AllowWindowCapture:
						vlcDotNetPlayer = new vlcPlayerDotNet();
						vlcPlayerControl.Content = vlcDotNetPlayer;
						break;
					case AnimationRenderingType.MinimizeCPUUsage:
						// The VlcSharp player gets a fixed 1280 by 720 size.
						vlcSharpPlayer = new vlcPlayerVlcSharp { Height = 720, Width = 1280 };
						vlcPlayerControl.Content = vlcSharpPlayer;
						break;
					default:
						break;
				}


			}
			Loaded += OnLoad;
		}

		private void OnLoad(object sender, RoutedEventArgs e)
		{
			// DataContext must be a MatchResultPlayoffViewModel when Loaded fires, or the cast
			// throws.
			AnimationFile = ((MatchResultPlayoffViewModel)DataContext).AnimationFile;
			RenderingOption = ((MatchResultPlayoffViewModel)DataContext).AnimationRenderingOption;
			// The view model's option can differ from the shell selector used in the constructor.
			// In that case the null check here and the null-conditional call below both skip, so
			// nothing plays.
			switch (RenderingOption)
			{
				case AnimationRenderingType.AllowWindowCapture:
					if (vlcDotNetPlayer != null)
					{
						vlcDotNetPlayer.Source = AnimationFile;
						vlcDotNetPlayer.MediaEnded = animationPlayer_MediaEnded_dotNet;
						vlcDotNetPlayer.MediaFailed = animationPlayer_MediaFailed_dotNet;
						vlcDotNetPlayer.LoadedBehavior = vlcPlayerDotNet.LoadedBehaviorTypes.Play;
					}
					break;
				case AnimationRenderingType.MinimizeCPUUsage:
					if (vlcSharpPlayer != null)
					{
						vlcSharpPlayer.Source = AnimationFile;
						vlcSharpPlayer.MediaEnded = animationPlayer_MediaEnded_generic;
						vlcSharpPlayer.MediaFailed = animationPlayer_MediaFailed_generic;
						vlcSharpPlayer.LoadedBehavior = vlcPlayerVlcSharp.LoadedBehaviorTypes.Play;
						// These LibVLC and media player instances come from the view model's
						// persistent data and are handed back to PlayVideo below.
						vlcSharpPlayer.MediaPlayerObject = ((MatchResultPlayoffViewModel)DataContext).vlcPersistentData.MediaPlayerObject;
						vlcSharpPlayer.LibVLCObject = ((MatchResultPlayoffViewModel)DataContext).vlcPersistentData.LibVLCObject;

					}
					break;
				default:
					break;
			}


			// The video element is shown only if the file exists, but playback is attempted either
			// way.
			if (File.Exists(AnimationFile))
			{
				video.Visibility = Visibility.Visible;
			}
			logger.LogInformation("Playing Video {0} for Match Results.", AnimationFile);
			switch (RenderingOption)
			{
				case AnimationRenderingType.AllowWindowCapture:
					vlcDotNetPlayer?.PlayVideo();
					break;
				case AnimationRenderingType.MinimizeCPUUsage:
					vlcSharpPlayer?.PlayVideo(vlcSharpPlayer.LibVLCObject, vlcSharpPlayer.MediaPlayerObject);
					break;
				default:
					break;
			}
		}

		private void animationPlayer_MediaEnded_generic(object sender, EventArgs e)
		{

			// Invoke runs the block synchronously on this control's dispatcher thread, which the
			// resource lookup and the Visibility change need.
			this.Dispatcher.Invoke(() =>
			{
				logger.LogInformation("Video Playback Completed successfully.");
				var storyboard = TryFindResource("Storyboard1") as Storyboard;
				// If the Storyboard1 resource is missing, the animation is skipped but the video
				// is still hidden.
				if (storyboard != null)
				{
					storyboard.Begin();
				}
				video.Visibility = Visibility.Hidden;
			});
		}
		private void animationPlayer_MediaEnded_dotNet(object sender, VlcMediaPlayerEndReachedEventArgs e)
		{
			animationPlayer_MediaEnded_generic(sender, null);
		}

		private void animationPlayer_MediaFailed_generic(object sender, EventArgs e)
		{
			this.Dispatcher.Invoke(() =>
			{
				logger.LogInformation("Video Playback Failed.");
				// On failure this runs Storyboard2 instead of Storyboard1, and otherwise follows
				// the same path as the end handler.
				var storyboard = TryFindResource("Storyboard2") as Storyboard;
				if (storyboard != null)
				{
					storyboard.Begin();
				}
				video.Visibility = Visibility.Hidden;
			});
		}
		private void animationPlayer_MediaFailed_dotNet(object sender, VlcMediaPlayerEncounteredErrorEventArgs e)
		{
			animationPlayer_MediaFailed_generic(sender, null);
		}
	}
}
