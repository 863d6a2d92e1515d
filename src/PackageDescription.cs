/*
 * Describes one downloadable package by name, level to load after download, level names and cache
 * version. As a struct it is copied on assignment, so SetPackageVersion and SetLevelNames change
 * only the copy they are called on.
 */
using System;

[Serializable]
public struct PackageDescription
{
	private readonly string packageName;

	private readonly string startingLevelName;

	private string[] levelNames;

	private int packageVersion;

	public PackageDescription(string packageName, string startingLevelName, string[] levelNames
								, int packageVersion)
	{
		this.packageName = packageName;
		this.startingLevelName = startingLevelName;
		this.levelNames = levelNames;
		this.packageVersion = packageVersion;
	}

	public string GetPackageName()
	{
		return packageName;
	}

	public string GetStartingLevelName()
	{
		return startingLevelName;
	}

	public string[] GetLevelNames()
	{
		// Returns the stored array itself, so changes made by a caller are visible to every copy
		// sharing it.
		return levelNames;
	}

	public int GetPackageVersion()
	{
		return packageVersion;
	}

	public void SetPackageVersion(int packageVersion)
	{
		this.packageVersion = packageVersion;
	}

	public void SetLevelNames(string[] levelNames)
	{
		this.levelNames = levelNames;
	}
}
