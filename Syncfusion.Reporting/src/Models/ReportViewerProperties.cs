/*
 * Holds the options of the sf-report-viewer Razor tag as properties. Each property is a private
 * field with a default plus a getter and setter, tagged with the JSON key it is written under. The
 * only logic is in the two ShouldSerialize methods and in GetControlDetails, which returns the
 * viewer's type. The toolbar, export, page and parameter settings objects are created along with
 * the instance. DataSources and Parameters start as null and stay null until a caller assigns a
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;

using Syncfusion.Reporting;
using Syncfusion.Reporting.TagHelpers;
using Syncfusion.Reporting.Shared.Serializer;

namespace Syncfusion.Reporting.Models
{
#region Report Viewer - Stater
/// <summary>
/// Razor applies this class to each sf-report-viewer element and fills its public settable
/// properties from attributes whose kebab-case names match, for example report-service-url for
/// ReportServiceUrl. RestrictChildren makes Razor report an error for any child tag other than the
/// six listed.
/// </summary>
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[HtmlTargetElement("sf-report-viewer")]
[RestrictChildren("s-export-settings", "s-margins","s-page-settings","s-datasources", "s-report-parameter","s-toolbar-settings")]
public class ReportViewerProperties : ReportsTagHelper
{
    #region Report Viewer - Private Fields
    /// <summary>
    /// ReportServiceUrl, ServiceAuthorizationToken, ReportPath and ReportServerUrl default to an
    /// empty string rather than null. Their getters therefore return null only after a caller
    /// assigns null.
    /// </summary>
    private string reportServiceUrl = "";
    [JsonProperty("reportServiceUrl")]
    [System.ComponentModel.DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ReportServiceUrl
    {
        get
        {
            return reportServiceUrl;
        }
        set
        {
            reportServiceUrl = value;
        }
    }

    /// <summary>
    /// The token is kept and exposed as the exact text it was given; this class neither formats nor
    /// checks it.
    /// </summary>
    private string serviceAuthorizationToken = "";
    [JsonProperty("serviceAuthorizationToken")]
    [System.ComponentModel.DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ServiceAuthorizationToken
    {
        get
        {
           return serviceAuthorizationToken;
        }
        set
        {
           serviceAuthorizationToken = value;
        }
    }

    private string reportPath = "";
    [JsonProperty("reportPath")]
    [System.ComponentModel.DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ReportPath
    {
        get
        {
            return reportPath;
        }
        set
        {
            reportPath = value;
        }
    }

    /// <summary>
    /// Five flags in this class default to true: IsResponsive, EnableParameterBlockScroller,
    /// AutoRender, EnableDatasourceBlockScroller and EnableNotificationBar. Every other bool here
    /// starts false.
    /// </summary>
    private bool isResponsive = true;
    [JsonProperty("isResponsive")]
    [System.ComponentModel.DefaultValue(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsResponsive
    {
        get
        {
            return isResponsive;
        }
        set
        {
            isResponsive = value;
        }
    }

    private string reportServerUrl = "";
    [JsonProperty("reportServerUrl")]
    [System.ComponentModel.DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ReportServerUrl
    {
        get
        {
            return reportServerUrl;
        }
        set
        {
            reportServerUrl = value;
        }
    }
    /// <summary>
    /// These two lists back DataSources and Parameters. They start as null, and
    /// ShouldSerializeDataSources and ShouldSerializeParameters treat both null and empty as having
    /// nothing to write.
    /// </summary>
    private List<ReportViewer.ReportDataSource> dataSources = null;

    private List<ReportViewer.ReportParameter> parameters = null;

    /// <summary>
    /// The four settings objects are created here, so ToolbarSettings, ExportSettings, PageSettings
    /// and ParameterSettings return an instance from the start. Their setters take any value,
    /// including null, and replace that instance without copying anything from it.
    /// </summary>
    private ReportViewer.ToolbarSettings toolbarSettings = new ReportViewer.ToolbarSettings();

    private ReportViewer.ExportSettings exportSettings = new ReportViewer.ExportSettings();

    private ReportViewer.PageSettings pageSettings = new ReportViewer.PageSettings();

    private ReportViewer.ParameterSettings parameterSettings = new ReportViewer.ParameterSettings();

    /// <summary>
    /// This and the other string members that default to null, such as ToolbarRendering,
    /// ViewReportClick, ReportError, ReportExport and RenderingBegin, are stored text only. Nothing
    /// in this class reads, checks or runs them.
    /// </summary>
    private string reportLoaded = null;
    [JsonProperty("reportLoaded")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ReportLoaded
    {
        get
        {
            return reportLoaded;
        }
        set
        {
            reportLoaded = value;
        }
    }
    private string toolbarRendering = null;
	[JsonProperty("toolbarRendering")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ToolbarRendering
    {
	  get 
	  {
		return toolbarRendering;
	  }
	  set 
	  {
		toolbarRendering = value;		
	  }
     }

    /// <summary>
    /// These are the backing fields of RenderMode and PrintOption, which are declared further down
    /// with their own DefaultValue and StringEnumConverter attributes.
    /// </summary>
    private ReportViewerEnums.RenderMode renderMode = ReportViewerEnums.RenderMode.Default;

    private ReportViewerEnums.PrintOptions printOption = ReportViewerEnums.PrintOptions.Default;

    private string viewReportClick = null;
    [JsonProperty("viewReportClick")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ViewReportClick
    {
        get
        {
            return viewReportClick;
        }
        set
        {
            viewReportClick = value;
        }
    }

    private string reportError = null;
    [JsonProperty("reportError")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ReportError
    {
        get
        {
            return reportError;
        }
        set
        {
            reportError = value;
        }
    }

    private string reportExport = null;
    [JsonProperty("reportExport")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ReportExport
    {
        get
        {
            return reportExport;
        }
        set
        {
            reportExport = value;
        }
     }

	private string exportProgressChanged = null;
    [JsonProperty("exportProgressChanged")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ExportProgressChanged
    {
        get
        {
            return exportProgressChanged;
        }
        set
        {
            exportProgressChanged = value;
        }
     }

	private string printProgressChanged = null;
    [JsonProperty("printProgressChanged")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string PrintProgressChanged
    {
        get
        {
            return printProgressChanged;
        }
        set
        {
            printProgressChanged = value;
        }
     }

	private string exportItemClick = null;
    [JsonProperty("exportItemClick")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ExportItemClick
    {
        get
        {
            return exportItemClick;
        }
        set
        {
            exportItemClick = value;
        }
     }

	private string toolBarItemClick = null;
    [JsonProperty("toolBarItemClick")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ToolBarItemClick
    {
        get
        {
            return toolBarItemClick;
        }
        set
        {
            toolBarItemClick = value;
        }
     }

    private string renderingBegin = null;
    [JsonProperty("renderingBegin")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string RenderingBegin
    {
        get
        {
            return renderingBegin;
        }
        set
        {
            renderingBegin = value;
        }
    }

    private string renderingComplete = null;
    [JsonProperty("renderingComplete")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string RenderingComplete
    {
        get
        {
            return renderingComplete;
        }
        set
        {
            renderingComplete = value;
        }
     }
    private string drillThrough = null;
    [JsonProperty("drillThrough")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string DrillThrough
    {
        get
        {
            return drillThrough;
        }
        set
        {
            drillThrough = value;
        }
    }
    private string hyperlink = null;
    [JsonProperty("hyperlink")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Hyperlink
    {
        get
        {
            return hyperlink;
        }
        set
        {
            hyperlink = value;
        }
    }
    private string ajaxBeforeLoad = null;
    [JsonProperty("ajaxBeforeLoad")]
    [System.ComponentModel.DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string AjaxBeforeLoad
    {
        get
        {
            return ajaxBeforeLoad;
        }
        set
        {
            ajaxBeforeLoad = value;
        }
    }
    /// <summary>
    /// StringEnumConverter marks the enum to be written by member name rather than number. Renaming
    /// a ProcessingMode member therefore changes the value that is written out.
    /// </summary>
    private ReportViewerEnums.ProcessingMode processingMode = ReportViewerEnums.ProcessingMode.Remote;
    [JsonProperty("processingMode")]
    [System.ComponentModel.DefaultValue(ReportViewerEnums.ProcessingMode.Remote)]
    [JsonConverter(typeof(StringEnumConverter))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ReportViewerEnums.ProcessingMode ProcessingMode
    {
        get
        {
            return processingMode;
        }
        set
        {
            // The inequality test only skips writing an equal value. The field ends up holding
            // value either way, just as a plain assignment would leave it.
            if (processingMode != value)
            {
                processingMode = value;
            }
        }
     }
    /// <summary>
    /// The default is 1, and the value is stored without a range check, so 0 or a negative number
    /// is kept as given.
    /// </summary>
    private double zoomFactor = 1;
    [JsonProperty("zoomFactor")]
    [System.ComponentModel.DefaultValue(1)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public double ZoomFactor
    {
        get
        {
            return zoomFactor;
        }
        set
        {
            zoomFactor = value;
        }
    }
    
    /// <summary>
    /// EnablePageCache and EnablePageVirtualization are independent flags that both default to
    /// false. Setting one here does not change the other.
    /// </summary>
    private bool enablePageCache = false;
    [JsonProperty("enablePageCache")]
    [System.ComponentModel.DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnablePageCache
    {
        get
        {
            return enablePageCache;
        }
        set
        {
            enablePageCache = value;
        }
    }

    private bool enablePageVirtualization = false;
    [JsonProperty("enablePageVirtualization")]
    [System.ComponentModel.DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnablePageVirtualization
    {
        get
        {
            return enablePageVirtualization;
        }
        set
        {
            enablePageVirtualization = value;
        }
    }

    private bool enableParameterBlockScroller = true;
    [JsonProperty("enableParameterBlockScroller")]
    [System.ComponentModel.DefaultValue(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableParameterBlockScroller
    {
        get
        {
            return enableParameterBlockScroller;
        }
        set
        {
            enableParameterBlockScroller = value;
        }
    }
    /// <summary>
    /// This flag defaults to false and, like every bool in this class, is stored as given with no
    /// link to the other sizing options.
    /// </summary>
    private bool sizeToReportContent = false;
    [JsonProperty("sizeToReportContent")]
    [System.ComponentModel.DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool SizeToReportContent
    {
        get
        {
            return sizeToReportContent;
        }
        set
        {
            sizeToReportContent = value;
        }
    }
     private bool autoRender = true;
	    [JsonProperty("autoRender")]
	    [System.ComponentModel.DefaultValue(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AutoRender
    {
        get
        {
			return autoRender;
        }
        set
        {
            autoRender = value;
        }
     }
     private bool enableDatasourceBlockScroller = true;
	    [JsonProperty("enableDatasourceBlockScroller")]
	    [System.ComponentModel.DefaultValue(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableDatasourceBlockScroller
    {
        get
        {
            return enableDatasourceBlockScroller;
        }
        set
        {
            enableDatasourceBlockScroller = value;
        }
     }
     /// <summary>
     /// PrintMode, a bool, and PrintOption, an enum declared below, are separate members with
     /// separate JSON keys. Setting one leaves the other unchanged.
     /// </summary>
     private bool printMode = false;
	    [JsonProperty("printMode")]
	    [System.ComponentModel.DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool PrintMode
    {
        get
        {
			return printMode;
        }
        set
        {
            printMode = value;
        }
     }
      /// <summary>
      /// Any text is accepted here; this class makes no check against known culture names, so a
      /// misspelled locale is stored as given.
      /// </summary>
      private string locale = "en-US";
	    [JsonProperty("locale")]
	    [System.ComponentModel.DefaultValue("en-US")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Locale
    {
        get
        {
			return locale;
        }
        set
        {
            locale = value;
        }
    }
    private string destroy = null;
    [JsonProperty("destroy")]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Destroy
    {
        get
        {
            return destroy;
        }
        set
        {
            // Assigning Destroy only stores the string, like ReportError; it has no other effect
            // inside this class.
            destroy = value;
        }
    }
    #endregion Report Viewer - Private Fields

    #region Report Viewer - Public Fields
    /// <summary>
    /// Gets or sets the ToolbarSettings of the control.
    /// </summary>
    /// <value>The default value is <see cref="Syncfusion.Reporting.Models.ReportViewer.ToolbarSettings"/>.</value>
    [PersistenceMode(PersistenceMode.InnerProperty)]       
    [JsonProperty("toolbarSettings")]       
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ReportViewer.ToolbarSettings ToolbarSettings
    {
        get
        {
            return toolbarSettings;
        }
        set
        {
            toolbarSettings = value;
        }
     }

    /// <summary>
    /// Gets or sets the PageSettings of the control.
    /// </summary>
    /// <value>The default value is <see cref="Syncfusion.Reporting.Models.ReportViewer.PageSettings"/>.</value>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [JsonProperty("pageSettings")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [MergableProperty(false)]
    [NotifyParentProperty(true)]
    public ReportViewer.PageSettings PageSettings
    {
        get
        {
            return pageSettings;
        }
        set
        {
            // Replacing the object discards every value set on the old one, including its nested
            // Margins, because nothing is copied across.
            pageSettings = value;
        }
     }

    /// <summary>
    /// Gets or sets the ParameterSettings of the control.
    /// </summary>
    /// <value>The default value is <see cref="Syncfusion.Reporting.Models.ReportViewer.ParameterSettings"/>.</value>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [JsonProperty("parameterSettings")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [MergableProperty(false)]
    [NotifyParentProperty(true)]
    public ReportViewer.ParameterSettings ParameterSettings
    {
        get
        {
            return parameterSettings;
        }
        set
        {
            parameterSettings = value;
        }
     }
    /// <summary>
    /// Gets or sets a value indicating whether the Render Mode option in the report viewer toolbar.
    /// </summary>
    /// <value>The default value is <see cref="Syncfusion.Reporting.ReportViewerEnums.RenderMode.Default"/>.</value>
    [System.ComponentModel.DefaultValue(Syncfusion.Reporting.ReportViewerEnums.RenderMode.Default)]
    [JsonProperty("renderMode")]
    [JsonConverter(typeof(StringEnumConverter))]
    [MergableProperty(false)]
    [NotifyParentProperty(true)]
    [Bindable(true)]
    public Syncfusion.Reporting.ReportViewerEnums.RenderMode RenderMode
    {
        get
        {
            return renderMode;
        }
        set
        {
            if (renderMode != value)
            {
                // This setter uses the same equal-value guard as ProcessingMode's setter, so after
                // the assignment the field always equals value.
                renderMode = value;
            }
        }
    }
    /// <summary>
    /// Gets or sets a value indicating whether the Print Option in the report viewer toolbar.
    /// </summary>
    /// <value>The default value is <see cref="Syncfusion.Reporting.ReportViewerEnums.PrintOptions.Default"/>.</value>
    [System.ComponentModel.DefaultValue(Syncfusion.Reporting.ReportViewerEnums.PrintOptions.Default)]
    [JsonProperty("printOption")]
    [JsonConverter(typeof(StringEnumConverter))]
    [MergableProperty(false)]
    [NotifyParentProperty(true)]
    [Bindable(true)]
    public Syncfusion.Reporting.ReportViewerEnums.PrintOptions PrintOption
    {
        get
        {
            return printOption;
        }
        set
        {
            if (printOption != value)
            {
                printOption = value;
            }
        }
     }

    /// <summary>
    /// Gets or sets the ExportSettings of the control.
    /// </summary>
    /// <value>The default value is <see cref="Syncfusion.Reporting.Models.ReportViewer.ExportSettings"/>.</value>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [JsonProperty("exportSettings")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ReportViewer.ExportSettings ExportSettings
    {
        get
        {
            return exportSettings;
        }
        set
        {
            // Assigning null here stores null; unlike DataSources and Parameters, this member has
            // no ShouldSerialize method.
            exportSettings = value;
        }
     }
    /// <summary>
    /// Gets or sets the data sources of the report. Not an HTML attribute: Razor binds no attribute
    /// named data-*.
    /// </summary>
    [JsonProperty("dataSources")]
    [HtmlAttributeNotBound]
    public List<ReportViewer.ReportDataSource> DataSources
    {
        get
        {
            // Returns the stored list itself, not a copy, so adding items through this getter
            // changes what ShouldSerializeDataSources sees.
            return dataSources;
        }
        set
        {
            dataSources = value;
        }
    }

    /// <summary>
    /// Gets or sets the parameters of the report.
    /// </summary>
    [JsonProperty("parameters")]
    public List<ReportViewer.ReportParameter> Parameters
    {
        // Unlike DataSources, this property has no HtmlAttributeNotBound, so Razor can bind it
        // from a parameters attribute given a C# expression of the list type.
        get
        {
            return parameters;
        }
        set
        {
            parameters = value;
        }
    }

    /// <summary>
    /// Determines whether the DataSources collection holds items to serialize.
    /// </summary>
    /// <returns></returns>
    public bool ShouldSerializeDataSources()
    {
        // The null test must come first: && stops at a false left side, so Count is never read on
        // a null list. An assigned list with one source gives true.
        return dataSources != null && dataSources.Count>0;
    }
    /// <summary>
    /// Determines whether the Parameters collection holds items to serialize.
    /// </summary>
    /// <returns></returns>
    public bool ShouldSerializeParameters()
    {
        // Follows the same rule as ShouldSerializeDataSources: a null list returns false without
        // touching Count, an empty list gives false, and a list with two parameters gives true.
        return parameters != null && parameters.Count > 0;
    }

    /// <summary>
    /// Gets or sets a value that determines whether the parameter dropdown has search option.
    /// </summary>
    /// <value>The default value is <c>false</c>.</value>
    [System.ComponentModel.DefaultValue("false")]
    [JsonProperty("enableDropDownSearch")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableDropDownSearch
    {
        get
        {
            return enableDropDownSearch;
        }
        set
        {
            enableDropDownSearch = value;
        }
    }
    /// <summary>
    /// The backing field is declared after its property, which is harmless because field
    /// initializers run before any constructor body, so the property reads false from the start.
    /// </summary>
    bool enableDropDownSearch = false;

    /// <summary>
    /// Gets or sets a value that determines whether the notification bar in the viewer is enabled.
    /// </summary>
    /// <value>The default value is <c>true</c>.</value>
    [System.ComponentModel.DefaultValue("true")]
    [JsonProperty("enableNotificationBar")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableNotificationBar
    {
        get
        {
            return enableNotificationBar;
        }
        set
        {
            enableNotificationBar = value;
        }
    }
    /// <summary>
    /// Like enableDropDownSearch, this field sits below its property; its initializer still runs
    /// first, so EnableNotificationBar reads true on a new instance.
    /// </summary>
    bool enableNotificationBar = true;


    /// <summary>
    /// To get the report callback while clicking the print button.
    /// </summary>
    /// <value>The default value is <c>null</c>.</value>
    [JsonProperty("reportPrint")]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ReportPrint
    {
        get
        {
            return reportPrint;
        }
        set
        {
            reportPrint = value;
        }
    }
    /// <summary>
    /// reportPrint and showError start as null, like the other string members, and are stored
    /// without any check.
    /// </summary>
    private string reportPrint = null;

    /// <summary>
    /// To get the report callback when the error occured.
    /// </summary>
    /// <value>The default value is <c>null</c>.</value>
    [JsonProperty("showError")]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ShowError
    {
        get
        {
            return showError;
        }
        set
        {
            showError = value;
        }
    }
    private string showError = null;
    #endregion Report Viewer - Public Fields

    #region Methods
    
    /// <summary>
    /// Overrides a base-class member and returns an anonymous object whose single member, type,
    /// holds the Type of Syncfusion.Reporting.ReportViewer.
    /// </summary>
    protected override Object GetControlDetails()
    {
        // typeof yields only the Type object; no ReportViewer instance is created or configured
        // here.
        return new { type = typeof(Syncfusion.Reporting.ReportViewer) };
    }
   #endregion
}
#endregion Report Viewer - End
}
