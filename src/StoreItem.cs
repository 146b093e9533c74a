/*
 * Holds the image name, costs, name, description and type of one store entry. The constructor sets
 * all of these fields but leaves special null unless it is assigned afterwards.
 */
using UnityEngine;

public class StoreItem
{
    public string imageName;
    public int[] costs;
    public string name;
    public string description;
    public StoreItemType type;
    public Special special;

    public StoreItem(string imageName, int[] costs, string name, string description, StoreItemType type)
    {
        this.imageName = imageName;
        this.costs     = costs;
        this.name      = name;
        this.description = description;
        this.type        = type;
    }
}
