/*
 * Renders the manual scoring page for a ManualScoringViewModel as one ordered sequence of writes:
 * a jQuery script, a match heading, two status alerts, a chute selector and two cargo buttons.
 * Literal markup alternates with values from the model and the injected Url helper, so the order
 * of the calls is the order of the page. The script looks up element ids that are written further
 * down, which works only because its handlers are set up inside document ready.
 * Model.isMatchInProgress decides which alerts are visible and whether the controls start out
 * disabled.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System.Text.Encodings.Web;
    
    #line 1 "/Views/ManualScoring/Index.cshtml"
    using RALVIDOR.Common.Base.Enums;
    
    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5b8d40617f172d9ec45e41b1ea360bdebe7dc6bf", @"/Views/ManualScoring/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4ae21d213a3d682188ba7790ad6ae6480531f7de", @"/Views/_ViewImports.cshtml")]
    public class Views_ManualScoring_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RALVIDOR.Common.Contract.ViewModels.ManualScoringViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing in the method is awaited, which is why warning 1998 is switched off around it;
        /// the task completes once the last write has run.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Stores the page title under the Title key of ViewData, where other views rendered
            // for the same request can read it.
            ViewData["Title"] = "Manual Scoring";
            BeginContext(78, 573, true);
            // On load the script hides both spinners, resets the selector to the XX placeholder
            // and disables both buttons, even when the server rendered them enabled. Picking any
            // option other than XX disables the selector and enables the buttons, so the chute
            // stays fixed until the page is reloaded.
            WriteLiteral(@"
<script>
	$(document).ready(function() {
		$(""#addRedCargoSpinner"").hide();
		$(""#addBlueCargoSpinner"").hide();
		$(""#exitType"").val(""XX"");
		$(""#addRedCargo, #addBlueCargo"").attr('disabled', true);

		$(""#exitType"").change(function() {
			if ($(this).find("":selected"").val() !== ""XX"") {
				$(this).attr('disabled', true);
				$(""#addRedCargo, #addBlueCargo"").attr('disabled', false);
			}
		});

		$(""#addRedCargo"").click(function () {
			$(""#addRedCargo"").attr('disabled', true);
			$(""#addRedCargoSpinner"").show();

			var chute = $('#exitType').find("":selected"").val();

			$.post(""");
            EndContext();
            BeginContext(652, 39, false);
#line 20 "/Views/ManualScoring/Index.cshtml"
           // The AddCargo address goes inside the quoted first argument of $.post: the literal
           // before it ends with an opening quote and the next one starts with the closing quote,
           // so this write must stay between them.
           Write(Url.Action("AddCargo", "ManualScoring"));

#line default
#line hidden
            EndContext();
            BeginContext(691, 638, true);
            // The reply is handled after a 1000 ms delay, which first hides the spinner. If
            // isSuccess and inProgress are both true, the button is enabled again for the next
            // count. If isSuccess is true and inProgress is false, the completion alert is shown
            // and the button stays disabled. If isSuccess is false, the button is enabled again so
            // the count can be retried.
            WriteLiteral(@""",
				{
					exit: chute,
					color: ""Red""
				},
				function(data) {
					setTimeout(function() {
						$(""#addRedCargoSpinner"").hide();
						if (data.isSuccess) {
							if (data.inProgress) {
								$(""#addRedCargo"").attr('disabled', false);
							} else {
								$(""#matchCompleteAlert"").show();
							}
						} else {
							$(""#addRedCargo"").attr('disabled', false);
						}
					}, 1000);
				});
		});

		$(""#addBlueCargo"").click(function () {
			$(""#addBlueCargo"").attr('disabled', true);
			$(""#addBlueCargoSpinner"").show();

			var chute = $('#exitType').find("":selected"").val();

			$.post(""");
            EndContext();
            BeginContext(1330, 39, false);
#line 54 "/Views/ManualScoring/Index.cshtml"
           // The blue handler posts to the same address and differs from the red one only in the
           // color value and the element ids, so any change has to be made to both.
           Write(Url.Action("AddCargo", "ManualScoring"));

#line default
#line hidden
            EndContext();
            BeginContext(1369, 500, true);
            WriteLiteral(@""",
				{
					exit: chute,
					color: ""Blue""
				},
				function(data) {
					setTimeout(function() {
						$(""#addBlueCargoSpinner"").hide();
						if (data.isSuccess) {
							if (data.inProgress) {
								$(""#addBlueCargo"").attr('disabled', false);
							} else {
								$(""#matchCompleteAlert"").show();
							}
						} else {
							$(""#addBlueCargo"").attr('disabled', false);
						}
					}, 1000);
				});
		});
	});
</script>

<h2 class=""text-center"" id=""matchName"">");
            EndContext();
            BeginContext(1871, 95, false);
#line 87 "/Views/ManualScoring/Index.cshtml"
                               // TournamentLevel.None shows as "Match Test"; any other level shows
                               // its enum name. The literal space and the match number follow, so
                               // level None with match 3 renders as "Match Test 3".
                               Write(Model.tournamentLevel == TournamentLevel.None ? "Match Test" : Model.tournamentLevel.ToString());

#line default
#line hidden
            EndContext();
            BeginContext(1967, 1, true);
            WriteLiteral(" ");
            EndContext();
            BeginContext(1969, 17, false);
#line 87 "/Views/ManualScoring/Index.cshtml"
                                                                                                                                                                                    Write(Model.matchNumber);

#line default
#line hidden
            EndContext();
            BeginContext(1986, 9, true);
            WriteLiteral("</h2>\r\n\r\n");
            EndContext();
#line 89 "/Views/ManualScoring/Index.cshtml"
 // This notice is written only when no match is running. In that case the completion alert below
 // is also rendered without its hidden attribute, so both are visible.
 if (!Model.isMatchInProgress)
{

#line default
#line hidden
            BeginContext(2030, 207, true);
            WriteLiteral("\t<div class=\"row justify-content-center\">\r\n\t\t<div class=\"col-xl-6\">\r\n\t\t\t<div class=\"alert alert-info\">\r\n\t\t\t\tMatch has not started yet! Refresh this page once the match starts.\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n");
            EndContext();
#line 96 "/Views/ManualScoring/Index.cshtml"
}

#line default
#line hidden
            BeginContext(2240, 125, true);
            WriteLiteral("\r\n<div class=\"row justify-content-center\">\r\n\t<div class=\"col-xl-6\">\r\n\t\t<div class=\"alert alert-info\" id=\"matchCompleteAlert\" ");
            EndContext();
            BeginContext(2367, 48, false);
#line 101 "/Views/ManualScoring/Index.cshtml"
                                                       // The hidden attribute is written inside the div's
                                                       // opening tag only while a match is running. The
                                                       // script calls show() on this element when a post
                                                       // reports that the match is no longer in progress.
                                                       Write(Model.isMatchInProgress ? "hidden=\"true\"" : "");

#line default
#line hidden
            EndContext();
            BeginContext(2416, 175, true);
            WriteLiteral(">\r\n\t\t\tMatch has completed! Refresh this page once the next match starts.\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n\r\n<div class=\"row justify-content-center mb-3\">\r\n\t<div class=\"col-xl-6\">\r\n");
            EndContext();
            BeginContext(2640, 59, true);
            WriteLiteral("\t\t<select class=\"form-select form-select-lg\" id=\"exitType\" ");
            EndContext();
            BeginContext(2701, 41, false);
#line 112 "/Views/ManualScoring/Index.cshtml"
                                                        // Nothing in the script enables the selector again,
                                                        // so one rendered without a running match stays
                                                        // disabled until the page is reloaded.
                                                        Write(Model.isMatchInProgress ? "" : "disabled");

#line default
#line hidden
            EndContext();
            BeginContext(2743, 514, true);
            // Each option value is sent as the exit field of the AddCargo post. XX is the
            // placeholder that the change handler treats as no selection.
            WriteLiteral(@">
			<option value=""XX"" selected>Please select the chute you are counting for.</option>
			<option value=""NearExit"">Upper Near</option>
			<option value=""FarExit"">Upper Far</option>
			<option value=""BlueExit"">Upper Blue</option>
			<option value=""RedExit"">Upper Red</option>
			<option value=""LowerHub_NearExit"">Lower Near</option>
			<option value=""LowerHub_FarExit"">Lower Far</option>
			<option value=""LowerHub_BlueExit"">Lower Blue</option>
			<option value=""LowerHub_RedExit"">Lower Red</option>
		</select>
	</div>
</div>

");
            EndContext();
            BeginContext(3442, 194, true);
            WriteLiteral("\r\n<div class=\"row justify-content-center mb-3\">\r\n\t<div class=\"col-xl-6 col-md-10 col-sm-12\">\r\n\t\t<div class=\"d-grid gap-2\">\r\n\t\t\t<button class=\"btn btn-danger btn-lg text-center\" id=\"addRedCargo\" ");
            EndContext();
            BeginContext(3638, 41, false);
#line 130 "/Views/ManualScoring/Index.cshtml"
                                                                          // Disabling the buttons on the server only matters
                                                                          // when no match is running, because the ready
                                                                          // handler disables both buttons in every case.
                                                                          Write(Model.isMatchInProgress ? "" : "disabled");

#line default
#line hidden
            EndContext();
            BeginContext(3680, 229, true);
            WriteLiteral(">\r\n\t\t\t\t<span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\" id=\"addRedCargoSpinner\"></span>\r\n\t\t\t\tAdd One RED Cargo\r\n\t\t\t</button>\r\n\t\t\t<button class=\"btn btn-primary btn-lg text-center\" id=\"addBlueCargo\" ");
            EndContext();
            BeginContext(3911, 41, false);
#line 134 "/Views/ManualScoring/Index.cshtml"
                                                                            Write(Model.isMatchInProgress ? "" : "disabled");

#line default
#line hidden
            EndContext();
            BeginContext(3953, 184, true);
            WriteLiteral(">\r\n\t\t\t\t<span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\" id=\"addBlueCargoSpinner\"></span>\r\n\t\t\t\tAdd One BLUE Cargo\r\n\t\t\t</button>\r\n\t\t</div>\r\n\t</div>\r\n</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Each property marked with RazorInject is filled by dependency injection when the page is
        /// activated. Only Url is used in this page, to build the AddCargo address.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<RALVIDOR.Common.Contract.ViewModels.ManualScoringViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
