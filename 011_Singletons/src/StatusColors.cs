/*
 * Supplies display colors and chooses between palettes by how dark a color is. Fixed colors come
 * from parameterless Invoke calls on holder types, and IsDark is the darkness test that both
 * GetContrastingTextColor and GetIntensityStatusColor branch on. ApplyGradientAppearance reads two
 * colors from a DevExpress AppearanceObject, compares their weighted channel sums and writes
 * adjusted colors back to it. BlendNullableColors mixes two optional colors channel by channel.
 */
namespace Singletons {
	
	public static class StatusColors {
		
		public static System.Drawing.Color DefaultNeutralColor { get {
			return GarnetCatalog.Invoke();}}
		
		public static System.Drawing.Color DefaultAlternateColor { get {
			return SingletonHolder20.Invoke();}}
		
		/// <summary>
		/// Both pickers return one fixed color for each flag value, and false is the default.
		/// </summary>
		public static System.Drawing.Color PickSurfaceColor(bool alternate = false) {
			if(!alternate)
				return Holder0022.Invoke();
			return Holder0712.Invoke();}
		
		public static System.Drawing.Color PickAccentColor(bool alternate = false) {
			if(!alternate)
				return ProgressMarker059.Invoke();
			return Holder0482.Invoke();}
		
		public static System.Drawing.Color GetPlainColor(bool alternate = false) {
			return Holder118.Invoke();}
		
		/// <summary>
		/// True when the value InstanceHolder0072 returns for the color is under 0.375.
		/// GetContrastingTextColor and GetIntensityStatusColor both branch on this one threshold,
		/// so changing it moves the switch point for text and status colors together.
		/// </summary>
		public static bool IsDark(System.Drawing.Color color) {
			return InstanceHolder0072.Invoke(ref color) < 0.375f;}
		
		/// <summary>
		/// Light backgrounds get the same color that GetDimStatusColor uses for Normal intensity,
		/// and dark ones get Holder065.
		/// </summary>
		public static System.Drawing.Color GetContrastingTextColor(System.Drawing.Color backgroundColor) {
			if(!IsDark(backgroundColor))
				return SingletonHolder145.Invoke();
			return Holder065.Invoke();}
		
		/// <summary>
		/// Pushes two colors of the appearance apart in brightness when they are close. Each color
		/// is scored as 0.3, 0.59 and 0.11 times the channel values read through Holder006,
		/// QuartzVault and Holder084, so channels 100, 150 and 200 score 30 + 88.5 + 22 = 140.5.
		/// </summary>
		public static void ApplyGradientAppearance(DevExpress.Utils.AppearanceObject appearance) {
			double firstRedWeight = 0.3;
			double firstLuma, secondLuma;
			System.Drawing.Color color = SingletonHolder1062.Apply(appearance);
			double firstRedPart = firstRedWeight * Holder006.Invoke(ref color);
			double firstGreenWeight = 0.59;
			color = SingletonHolder1062.Apply(appearance);
			double firstRedGreenPart = firstRedPart + firstGreenWeight * QuartzVault.Invoke(ref color);
			double firstBlueWeight = 0.11;
			color = SingletonHolder1062.Apply(appearance);
			firstLuma = firstRedGreenPart + firstBlueWeight * Holder084.Invoke(ref color);
			double secondRedWeight = 0.3;
			color = ProgressMarker130.Apply(appearance);
			double secondRedPart = secondRedWeight * Holder006.Invoke(ref color);
			double secondGreenWeight = 0.59;
			color = ProgressMarker130.Apply(appearance);
			double secondRedGreenPart = secondRedPart + secondGreenWeight * QuartzVault.Invoke(ref color);
			double secondBlueWeight = 0.11;
			color = ProgressMarker130.Apply(appearance);
			secondLuma = secondRedGreenPart + secondBlueWeight * Holder084.Invoke(ref color);
			// When the value Holder0852 gives for the difference of the two scores exceeds 100,
			// the appearance is left as it is and nothing is written.
			if (Holder0852.Invoke(firstLuma - secondLuma) > 100d)
				return;
			// The higher-scoring color has 75 added to each channel, with 255 passed as the bound,
			// and the other has 75 taken off, with 0 as the bound. In either branch the color read
			// by ProgressMarker130 is written back through InstanceHolder1002 and the one read by
			// SingletonHolder1062 through SableCache, so only the direction of each shift changes.
			if (firstLuma > secondLuma) {
				DevExpress.Utils.AppearanceObject darkenTarget = appearance;
				color = ProgressMarker130.Apply(appearance);
				int darkRed = Holder066.Invoke(Holder006.Invoke(ref color) - 75, 0);
				color = ProgressMarker130.Apply(appearance);
				int darkGreen = Holder066.Invoke(QuartzVault.Invoke(ref color) - 75, 0);
				color = ProgressMarker130.Apply(appearance);
				InstanceHolder1002.Apply(darkenTarget, Holder0082.Invoke(darkRed, darkGreen, Holder066.Invoke(Holder084.Invoke(ref color) - 75, 0)));
				DevExpress.Utils.AppearanceObject brightenTarget = appearance;
				color = SingletonHolder1062.Apply(appearance);
				int lightRed = VelvetCache.Invoke(Holder006.Invoke(ref color) + 75, 255);
				color = SingletonHolder1062.Apply(appearance);
				int lightGreen = VelvetCache.Invoke(QuartzVault.Invoke(ref color) + 75, 255);
				color = SingletonHolder1062.Apply(appearance);
				SableCache.Apply(brightenTarget, Holder0082.Invoke(lightRed, lightGreen, VelvetCache.Invoke(Holder084.Invoke(ref color) + 75, 255)));
			}
			else {
				// The first color scored no higher here, and that includes equal scores, so the
				// first is darkened and the second brightened.
				DevExpress.Utils.AppearanceObject darkenTarget = appearance;
				color = SingletonHolder1062.Apply(appearance);
				int darkRed = Holder066.Invoke(Holder006.Invoke(ref color) - 75, 0);
				color = SingletonHolder1062.Apply(appearance);
				int darkGreen = Holder066.Invoke(QuartzVault.Invoke(ref color) - 75, 0);
				color = SingletonHolder1062.Apply(appearance);
				SableCache.Apply(darkenTarget, Holder0082.Invoke(darkRed, darkGreen, Holder066.Invoke(Holder084.Invoke(ref color) - 75, 0)));
				DevExpress.Utils.AppearanceObject brightenTarget = appearance;
				color = ProgressMarker130.Apply(appearance);
				int lightRed = VelvetCache.Invoke(Holder006.Invoke(ref color) + 75, 255);
				color = ProgressMarker130.Apply(appearance);
				int lightGreen = VelvetCache.Invoke(QuartzVault.Invoke(ref color) + 75, 255);
				color = ProgressMarker130.Apply(appearance);
				InstanceHolder1002.Apply(brightenTarget, Holder0082.Invoke(lightRed, lightGreen, VelvetCache.Invoke(Holder084.Invoke(ref color) + 75, 255)));
			}
		}
		
		/// <summary>
		/// If one input is absent per InstanceHolder130, or its InstanceHolder0612 value is zero,
		/// the other input is returned unchanged. The second input is checked first, so when both
		/// fail the first input comes back.
		/// </summary>
		public static System.Drawing.Color? BlendNullableColors(System.Drawing.Color? first, System.Drawing.Color? second, double ratio) {
			byte red, green, blue;
			System.Drawing.Color color;
			if (!InstanceHolder130.Invoke(ref second))
				return first;
			color = Holder069.Invoke(ref second);
			if (InstanceHolder0612.Invoke(ref color) == 0)
				return first;
			if (!InstanceHolder130.Invoke(ref first))
				return second;
			color = Holder069.Invoke(ref first);
			if (InstanceHolder0612.Invoke(ref color) == 0)
				return second;
			// Each of the four channels is first times ratio plus second times (1 - ratio), cast
			// to byte, which drops the fraction. With ratio 0.25, 200 and 40 give 50 + 30 = 80. A
			// ratio of 1 reproduces the first input's channels and 0 the second's.
			color = Holder069.Invoke(ref first);
			double alphaPart = InstanceHolder0612.Invoke(ref color) * ratio;
			color = Holder069.Invoke(ref second);
			byte alpha = (byte)(alphaPart + InstanceHolder0612.Invoke(ref color) * (1d - ratio));
			color = Holder069.Invoke(ref first);
			double redPart = Holder006.Invoke(ref color) * ratio;
			color = Holder069.Invoke(ref second);
			red = (byte)(redPart + Holder006.Invoke(ref color) * (1d - ratio));
			color = Holder069.Invoke(ref first);
			double greenPart = QuartzVault.Invoke(ref color) * ratio;
			color = Holder069.Invoke(ref second);
			green = (byte)(greenPart + QuartzVault.Invoke(ref color) * (1d - ratio));
			color = Holder069.Invoke(ref first);
			double bluePart = Holder084.Invoke(ref color) * ratio;
			color = Holder069.Invoke(ref second);
			blue = (byte)(bluePart + Holder084.Invoke(ref color) * (1d - ratio));
			return new System.Drawing.Color?(Holder1032.Invoke(alpha, red, green, blue));
		}
		
		/// <summary>
		/// Dark backgrounds take the bright palette and light ones the dim palette.
		/// </summary>
		public static System.Drawing.Color? GetIntensityStatusColor(IXLAVO.Integriti.DbObjects.StatusIntensity intensity, System.Drawing.Color backgroundColor) {
			if(IsDark(backgroundColor))
				return GetBrightStatusColor(intensity);
			return GetDimStatusColor(intensity);}
		
		/// <summary>
		/// Maps each of the four listed intensities to a fixed color, and any other value yields
		/// null.
		/// </summary>
		public static System.Drawing.Color? GetBrightStatusColor(IXLAVO.Integriti.DbObjects.StatusIntensity intensity) {
			switch (intensity) {
				case IXLAVO.Integriti.DbObjects.StatusIntensity.Off:
					return new System.Drawing.Color?(SingletonHolder1102.Invoke());
				case IXLAVO.Integriti.DbObjects.StatusIntensity.Normal:
					return new System.Drawing.Color?(SingletonHolder025.Invoke());
				case IXLAVO.Integriti.DbObjects.StatusIntensity.DimmedOn:
					return new System.Drawing.Color?(InstanceHolder098.Invoke());
				case IXLAVO.Integriti.DbObjects.StatusIntensity.On:
					return new System.Drawing.Color?(Holder0012.Invoke());
			}
			return null;}
		
		/// <summary>
		/// Has the same four cases as GetBrightStatusColor. Normal shares its color with the
		/// light-background choice in GetContrastingTextColor, and unlisted values yield null.
		/// </summary>
		public static System.Drawing.Color? GetDimStatusColor(IXLAVO.Integriti.DbObjects.StatusIntensity intensity) {
			switch (intensity) {
				case IXLAVO.Integriti.DbObjects.StatusIntensity.Off:
					return new System.Drawing.Color?(ProgressMarker076.Invoke());
				case IXLAVO.Integriti.DbObjects.StatusIntensity.Normal:
					return new System.Drawing.Color?(SingletonHolder145.Invoke());
				case IXLAVO.Integriti.DbObjects.StatusIntensity.DimmedOn:
					return new System.Drawing.Color?(SingletonHolder46.Invoke());
				case IXLAVO.Integriti.DbObjects.StatusIntensity.On:
					return new System.Drawing.Color?(ProgressMarker096.Invoke());
			}
			return null;}
	}
}
