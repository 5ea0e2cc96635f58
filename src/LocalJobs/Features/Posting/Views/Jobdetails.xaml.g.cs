using Xamarin.Forms;

namespace NRIApp.LocalJobs.Features.Posting.Views
{
	[Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Lanlerix2020\\Xamarin Apps\\NRIApp\\NRIApp\\NRIApp\\LocalJobs\\Features\\Posting\\Views\\Jobdetails.xaml")]
	// Loaded at run time by __InitComponentRuntime below: XamlC compiles no hand-kept loader.
	[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Skip)]
	public partial class Jobdetails : Xamarin.Forms.ContentPage
	{
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Controls.CustomEntry txtajxcity;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Helpers.HVScrollGridView listajxcity;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Controls.CustomEntry adtitle;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.Editor ADdescription;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Controls.CustomEntry txtminexp;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Controls.CustomEntry txtmaxexp;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.Image checkbxfresherimg;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Controls.CustomEntry txtminsal;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Controls.CustomEntry txtmaxsal;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.Label salmodetxt;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.Image checkbximg;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.StackLayout Employmenttypelayout;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.StackLayout Employmenttypelayout1;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.StackLayout metrolayout;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Xamarin.Forms.StackLayout contentlayout;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private NRIApp.Helpers.ListviewScrollbar salmodetype;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void __InitComponentRuntime() {
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(Jobdetails));
			txtajxcity = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Controls.CustomEntry>(this, "txtajxcity");
			listajxcity = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Helpers.HVScrollGridView>(this, "listajxcity");
			adtitle = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Controls.CustomEntry>(this, "adtitle");
			ADdescription = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Editor>(this, "ADdescription");
			txtminexp = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Controls.CustomEntry>(this, "txtminexp");
			txtmaxexp = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Controls.CustomEntry>(this, "txtmaxexp");
			checkbxfresherimg = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Image>(this, "checkbxfresherimg");
			txtminsal = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Controls.CustomEntry>(this, "txtminsal");
			txtmaxsal = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Controls.CustomEntry>(this, "txtmaxsal");
			salmodetxt = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Label>(this, "salmodetxt");
			checkbximg = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Image>(this, "checkbximg");
			Employmenttypelayout = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "Employmenttypelayout");
			Employmenttypelayout1 = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "Employmenttypelayout1");
			metrolayout = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "metrolayout");
			contentlayout = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "contentlayout");
			salmodetype = Xamarin.Forms.NameScopeExtensions.FindByName<NRIApp.Helpers.ListviewScrollbar>(this, "salmodetype");
		}
		
		private Xamarin.Forms.DataTemplate CreateCityItemTemplate() {
			return new Xamarin.Forms.DataTemplate(() => {
				var tap = new Xamarin.Forms.TapGestureRecognizer();
				tap.SetBinding(Xamarin.Forms.TapGestureRecognizer.CommandProperty, new Xamarin.Forms.Binding("BindingContext.Cityajaxcommand", source: listajxcity));
				tap.SetBinding(Xamarin.Forms.TapGestureRecognizer.CommandParameterProperty, new Xamarin.Forms.Binding("."));
				
				var outer = new Xamarin.Forms.StackLayout {
					BackgroundColor = Xamarin.Forms.Color.FromHex("#F8F8F8")
				};
				outer.GestureRecognizers.Add(tap);
				
				var inner = new Xamarin.Forms.StackLayout {
					Padding = new Xamarin.Forms.Thickness(10, 5, 10, 5),
					VerticalOptions = Xamarin.Forms.LayoutOptions.Start,
					HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand
				};
				
				object fontRegular;
				if (!Resources.TryGetValue("FontRegular", out fontRegular) && Xamarin.Forms.Application.Current != null)
					Xamarin.Forms.Application.Current.Resources.TryGetValue("FontRegular", out fontRegular);
				
				var cityLabel = new Xamarin.Forms.Label {
					FontSize = 14,
					Style = fontRegular as Xamarin.Forms.Style,
					TextColor = Xamarin.Forms.Color.FromHex("#212121"),
					Margin = new Xamarin.Forms.Thickness(0, 0, 0, 5)
				};
				cityLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "fullcity");
				inner.Children.Add(cityLabel);
				
				inner.Children.Add(new Xamarin.Forms.BoxView {
					HeightRequest = 1,
					BackgroundColor = Xamarin.Forms.Color.FromHex("#E0E0E0"),
					VerticalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand,
					HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand
				});
				
				outer.Children.Add(inner);
				return new Xamarin.Forms.ContentView { Content = outer };
			});
		}
	}
}
